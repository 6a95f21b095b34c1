/// <summary>
/// Declares a delegate with no arguments and no result.
/// </summary>
public delegate void OnFinishSaveOwnCardList();
