using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One texture request: the path, and the objects and callbacks waiting on it (parallel lists).
/// </summary>
public class StTxtRequest
{
	public string path;
	public List<GameObject> gameObjects;
	public List<TextureLoader.OnLoadFinished> cbs;
	public bool isPermanent;
	public string tag;
}
