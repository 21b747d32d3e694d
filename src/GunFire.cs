/*
 * Launches one gunbullet at bulletpos per trigger or Fire1 press, then locks firing. waittoreload
 * plays GunReload after one second and clears reload four seconds later, so shots are at least
 * five seconds apart.
 */
using UnityEngine;
using System.Collections;

public class GunFire : MonoBehaviour {
	public GameObject gunbullet;
	public GameObject bulletpos;
	private Animation GunAnim;
	private AudioSource GunAudio;
	private bool reload;

	// Use this for initialization
	void Start () {
		GunAnim = GetComponent<Animation> ();
		GunAudio = GetComponent <AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (GvrViewer.Instance.Triggered || Input.GetButtonDown ("Fire1")) { 
			{
				if (!GunAnim.IsPlaying ("Gun") && !reload) {
					GunAnim.Play("Gun");
					GunAudio.Play ();
					// Identity rotation is enough because GunBullet aims itself in Start.
					Instantiate (gunbullet, bulletpos.transform.position, Quaternion.identity);
					reload = true;
					StartCoroutine (waittoreload ());
				}
			}
		}
	}

	IEnumerator waittoreload () {
		yield return new WaitForSeconds (1);
		GunAnim.Play ("GunReload");
		yield return new WaitForSeconds (4);
		reload = false;
	}

}
