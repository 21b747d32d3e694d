/*
 * Applies pellet damage when this object's particles hit an enemy collider. It finds the
 * AnimControll on the collider's root and calls kill with 40 for hand or leg, 75 for EnemySprine
 * and 100 for head.
 */
using UnityEngine;

public class SawedFire : MonoBehaviour {
	private AnimControll enemy;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void OnParticleCollision (GameObject other) {

		if (other.gameObject.tag.Contains ("Enemy")) {
			enemy = other.gameObject.transform.root.GetComponent<AnimControll> ();

			}
			if (other.gameObject.tag ==  "EnemyHand") {
			
			enemy.kill (40);
			Debug.Log ("Hand");
			}
			if (other.gameObject.tag == "EnemyLeg") {
			enemy.kill (40);
			Debug.Log ("Leg");
			}
			if (other.gameObject.tag == "EnemySprine") {
			enemy.kill (75);
			Debug.Log ("Sprine");
			}
			if (other.gameObject.tag == "EnemyHead") {
			enemy.kill (100);
			Debug.Log ("Head");

		}

	}
}
