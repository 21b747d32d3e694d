/*
 * A launched projectile. On start it gets gravity, turns toward the object named gunbulletrotation
 * and is pushed that way with a force of 800. On any trigger contact it plays its two particle
 * systems, plays its sound once and is destroyed two seconds later.
 */
using UnityEngine;
using System.Collections;

public class GunBullet : MonoBehaviour {

	private Transform bulrotation;
	public GameObject bulrotate;
	public ParticleSystem particle;
	public ParticleSystem particle1;
	private AnimControll enemy;
	private AudioSource bulshoot;
	private bool collided;


	// Use this for initialization
	void Start () {
			bulrotate = GameObject.Find ("gunbulletrotation");
			bulrotation = bulrotate.transform;
		GetComponent<Rigidbody>().useGravity = true;
			transform.LookAt (bulrotation);
			GetComponent<Rigidbody>().AddForce(transform.forward * 800);
			bulshoot = GetComponent<AudioSource> ();
		}

	// Update is called once per frame
	void Update () {

	}

	private IEnumerator waittodelete () {
		yield return new WaitForSeconds (2);
		Destroy (this.gameObject);
	}

	void OnTriggerEnter (Collider other) {
		particle.Play ();
		particle1.Play ();
		StartCoroutine (waittodelete ());

		if (!collided) {
			bulshoot.Play ();
			collided = true;
		}
	}
}
