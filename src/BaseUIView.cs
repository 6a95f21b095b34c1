using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the views. Each view type starts at its own depth (z) under the UI root.
/// </summary>
public class BaseUIView : MonoBehaviour
{
	public enum ViewType
	{
		Scene,
		Dialog,
		Top
	}

	public static Dictionary<ViewType, int> dicConfigZStart = new Dictionary<ViewType, int>()
	{
		{ ViewType.Scene, 0 },
		{ ViewType.Dialog, 300 },
		{ ViewType.Top, 600 }
	};

	public ViewType configViewType = ViewType.Dialog;

	protected void Awake()
	{
	}
}
