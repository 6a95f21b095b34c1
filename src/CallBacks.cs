/// <summary>
/// Three callback delegates returning nothing: no argument, a bool or a string.
/// </summary>
public delegate void CallBackVoid();

public delegate void CallBackBool(bool value);

public delegate void CallBackString(string value);
