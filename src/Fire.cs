using UnityEngine;
using System.Collections;

/// <summary>
/// Six-shot gun: fires while fewer than 6 shots are counted, then plays "Reload" once and refills
/// when the animator is back in "Idle".
/// </summary>
public class Fire : MonoBehaviour {
	public GameObject gun;
	public GameObject shootfire;
	public GameObject bullet;
	public GameObject bulspawnpoint;
	private int shots = 0;
	private Animator revolveranim;
	private AudioSource revolveraudio;
	private bool reload = true;
	// Use this for initialization
	void Start () {
		revolveranim = gun.GetComponent<Animator> ();
		revolveraudio = gun.GetComponent<AudioSource> ();
	}

	/// <summary>
	/// The bullet spawns 0.2 s after the trigger press, and the shot is counted only then.
	/// </summary>
	private IEnumerator WaitToFire () {
		yield return new WaitForSeconds (0.2f);
		Instantiate (bullet, bulspawnpoint.transform.position, bulspawnpoint.transform.rotation);
		shots = shots + 1;
	}
	// Update is called once per frame
	void Update () {
		// shots is incremented only when WaitToFire finishes, so the limit of 6 is checked against
		// shots already spawned.
		if (shots < 6) {
			if (GvrViewer.Instance.Triggered || Input.GetButtonDown("Fire1")) {
				if (!revolveranim.GetCurrentAnimatorStateInfo(0).IsName("Fire")) {

					revolveranim.Play ("Fire");
					this.GetComponent<AudioSource> ().Play ();
					StartCoroutine (WaitToFire ());
				}
			}
		} else {
			if (!revolveranim.GetCurrentAnimatorStateInfo(0).IsName("Reload") && reload) {
				
				revolveranim.Play ("Reload");
				revolveraudio.Play ();
				// Stops Reload from being restarted every frame while the animator is still moving
				// into that state.
				reload = false;
			}
			if (revolveranim.GetCurrentAnimatorStateInfo (0).IsName ("Idle")) {
				shots = 0;
				reload = true;
			}
		}
	}


}
