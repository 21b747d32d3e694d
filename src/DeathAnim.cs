using UnityEngine;

/// <summary>
/// On the player: once AnimControll.PlayerHP is 0 or below, sets death and plays the default clip
/// of its Animation, the death animation.
/// </summary>
public class DeathAnim : MonoBehaviour {
	public static bool death = false;

	// Static state outlives a level load, so it is reset here.
	void Start () {
		death = false;
	}

	void Update () {
		if (!death && AnimControll.PlayerHP <= 0) {
			death = true;
			GetComponent<Animation> ().Play ();
		}
	}
}
