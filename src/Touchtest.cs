using UnityEngine;

/// <summary>
/// Hides the text object once no finger touches the screen; it is never shown again from here.
/// </summary>
public class Touchtest : MonoBehaviour {
	public GameObject text;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount == 0) {
			text.SetActive (false);
		}
	}
}
