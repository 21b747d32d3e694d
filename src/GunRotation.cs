/*
 * A bullet that aims at the object named bulrotation, is pushed with a force of 1000 and destroys
 * itself after two seconds. On hitting an enemy part, it finds the AnimControll on that collider's
 * root and applies damage by tag: 25 for hand or leg, 50 for EnemySprine and 100 for head.
 */
using UnityEngine;
using System.Collections;

public class GunRotation : MonoBehaviour {

	public Transform bulrotation;
	public GameObject bulrotation1;
	private AnimControll enemy;

	// Use this for initialization
	void Start () {
		bulrotation1 = GameObject.Find ("bulrotation");
		bulrotation = bulrotation1.GetComponent<Transform> ();
		transform.LookAt (bulrotation);
		GetComponent<Rigidbody>().AddForce(transform.forward * 1000);
		StartCoroutine (destroytime());
	}

	private IEnumerator destroytime () {
		yield return new WaitForSeconds (2);
		Destroy (this.gameObject);
	}

	private void OnTriggerEnter (Collider other) {
		// Destroy takes effect after this frame's callbacks, so the damage checks below still run.
		Destroy (this.gameObject);
		if (other.gameObject.tag.Contains ("Enemy")) {
			enemy = other.gameObject.transform.root.GetComponent<AnimControll> ();

			}

			if (other.gameObject.tag ==  "EnemyHand") {
			enemy.kill (25);
			Debug.Log ("Hand");
			Destroy (this.gameObject);
		}

			if (other.gameObject.tag == "EnemyLeg") {
				enemy.kill (25);
				Debug.Log ("Leg");
				Destroy (this.gameObject);
		}
			if (other.gameObject.tag == "EnemySprine") {
			enemy.kill (50);
			Debug.Log ("Sprine");
				Destroy (this.gameObject);
		}
			if (other.gameObject.tag == "EnemyHead") {
			enemy.kill (100);
			Debug.Log ("Head");
			Destroy (this.gameObject);
		}
	}



	// Update is called once per frame
	void Update () {
	
	}
}
