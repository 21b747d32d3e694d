/*
 * Fires the shotgun on a headset trigger or a Fire1 press. Each shot plays the animation, smoke,
 * the particle system placed at fireposition and a sound. After five shots, ShotGunReload plays
 * once, and the count resets when that clip has stopped.
 */
using UnityEngine;

public class FireShotgun : MonoBehaviour {

	public GameObject shootfire1;
	public GameObject shootfire2;
	public GameObject smoke;
	public GameObject fireposition;
	public ParticleSystem particle;
	private Animation ShotGunanim;
	private int shots = 0;
	private bool reload = true;

	// Use this for initialization
	void Start () {
		ShotGunanim = GetComponent<Animation> ();
	}

	// Update is called once per frame
	void Update () {
		Debug.Log (shots);
		if (shots < 5) {
			if (GvrViewer.Instance.Triggered || Input.GetButtonDown ("Fire1")) {
				// Presses during the ShotGun clip are ignored, so the clip length sets the fire
				// rate.
				if (!ShotGunanim.IsPlaying ("ShotGun")) {

					
					ShotGunanim.Play ();
					smoke.GetComponent<ParticleSystem> ().Play ();
					particle.GetComponent<ParticleSystem> ().Play ();
					this.GetComponent<AudioSource> ().Play ();
					particle.transform.position = fireposition.transform.position;
					particle.transform.rotation = fireposition.transform.rotation;
					shots = shots + 1;
				}
			}
		} else {
			if (!ShotGunanim.IsPlaying ("ShotGunReload") && reload) {
				
				ShotGunanim.Play ("ShotGunReload");
				reload = false;
			}

			if (!ShotGunanim.IsPlaying ("ShotGunReload")) {
				shots = 0;
				reload = true;
			}
		}

	}
}
