using System.Collections.Generic;

/// <summary>
/// Looks up other players and their cards.
/// </summary>
public class OtherPlayerHelper
{
	/// <summary>
	/// The entry under the key, or null.
	/// </summary>
	public static T GetData<T>(Dictionary<int, T> dic, int key) where T : class
	{
		T value;
		return dic != null && dic.TryGetValue(key, out value) ? value : null;
	}
}
