using UnityEngine;

/// <summary>
/// Holds a flag and no behaviour.
/// </summary>
public class PartcleOn : MonoBehaviour {
	bool Startshoot = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
