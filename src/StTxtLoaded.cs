using UnityEngine;

/// <summary>
/// A loaded texture in the cache: its usage stamp, size in MB and how many widgets show it.
/// </summary>
public struct StTxtLoaded
{
	public int id;
	public string path;
	public Texture txt;
	public float txtSize;
	public int releaseCount;
	public StTxtRequest request;
}
