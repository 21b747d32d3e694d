/*
 * Fires the sawed-off weapon on a headset trigger or a Fire1 press. Each shot plays the animation,
 * smoke and a sound, and fires the pellet particle system from fireposition. After two shots,
 * SawedReload plays once, and the gun refills when that clip stops.
 */
using UnityEngine;

public class FireSawed : MonoBehaviour {

	public GameObject shootfire1;
	public GameObject shootfire2;
	public GameObject smoke;
	public GameObject fireposition;
	public ParticleSystem particle;
	private Animation Sawedanim;
	private int shots = 0;
	private bool reload = true;

	// Use this for initialization
	void Start () {
		Sawedanim = GetComponent<Animation> ();
	}

	// Update is called once per frame
	void Update () {
		Debug.Log (shots);
		if (shots < 2) {
			if (GvrViewer.Instance.Triggered || Input.GetButtonDown ("Fire1")) {
				// Presses while SawedFire is still playing are ignored, so the clip length sets
				// the fire rate.
				if (!Sawedanim.IsPlaying ("SawedFire")) {
					Sawedanim.Play ();
					smoke.GetComponent<ParticleSystem> ().Play ();
					particle.GetComponent<ParticleSystem> ().Play ();
					this.GetComponent<AudioSource> ().Play ();
					particle.transform.position = fireposition.transform.position;
					particle.transform.rotation = fireposition.transform.rotation;
					shots = shots + 1;
				}
			}
		} else {
			if (!Sawedanim.IsPlaying ("SawedReload") && reload) {
				Sawedanim.Play ("SawedReload");
				reload = false;
			}
			// shots goes back to 0 and reload rearms once SawedReload is no longer playing.
			if (!Sawedanim.IsPlaying ("SawedReload")) {
				shots = 0;
				reload = true;
			}
		}


	}
}
