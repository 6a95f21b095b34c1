using UnityEngine;

/// <summary>
/// No behaviour; it only serves as a component type.
/// </summary>
public class AlertLoadingBox : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
