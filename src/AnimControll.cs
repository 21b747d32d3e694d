/*
 * Drives one spawned enemy. After a random delay it walks to a spot three units off its assigned
 * spawn transform, turns toward the player and then fires about once a second. Each shot has a
 * chance to lower the shared static PlayerHP and update the on-screen HP text. Bullet and pellet
 * scripts call kill to apply damage; the first drop to zero or below plays the death animation,
 * counts a kill in PlayerNav and destroys the object seven seconds later. While DeathAnim.death is
 * set, the enemy idles and its audio is turned off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimControll : MonoBehaviour {

	/// <summary>
	/// PlayerNav sets this from the spawn point's tag: 1 walks to x+3, 0 to x-3, 2 to z+3 and 3 to
	/// z-3, relative to pointname.
	/// </summary>
	public int Path = 1;
	public Transform pointname;

	private Animator EnemyAnim = null;

	private GameObject HPobj = null;

	private GameObject Player = null;
	private bool EnemyFirebool = false;
	private bool killed = false;
	private bool EnemyKill = false;
	private Transform Playertransform = null;
	private int walkDelay = 0;
	private bool Startwalk = false;
	private bool Startshoot = false;
	public GameObject partfire = null;
	public int enemyHP = 100;
	private bool reachpoint = false;
	private int damageRoll;
	private float hitRoll = 0;
	/// <summary>
	/// Static, so every enemy lowers the same player total; PlayerNav puts it back to 100 before
	/// returning to the menu.
	/// </summary>
	public static int PlayerHP = 100;
	private Text HP = null;

	private void Start () {
		EnemyKill = false;
		killed = false;
		HPobj = GameObject.Find ("HPText");
		HP = HPobj.GetComponent<Text> ();
		EnemyAnim = this.GetComponent<Animator>();
		EnemyFirebool = true;
		Player = GameObject.Find ("CardboardMain");
		Playertransform = Player.GetComponent<Transform> ();
		// Integer Range excludes the upper bound, so the walk starts after 0 to 7 whole seconds.
		walkDelay = Random.Range(0,8);
		StartCoroutine (waittowalk ());
		reachpoint = false;
		Startwalk = false;
	}
	private void Update () {
		if (!DeathAnim.death) {

			if (Startwalk == true && (killed == false)) {
				if (Path == 1 && (killed == false)) {


					if (this.transform.position != new Vector3 (pointname.position.x + 3, pointname.position.y, pointname.position.z)) {
						EnemyAnim.CrossFade ("GoLeft", 0f);
						// With Time.deltaTime as the step, the enemy moves one unit per second,
						// and MoveTowards returns the target itself once it is within reach, which
						// lets the inequality above end the walk.
						this.transform.position = Vector3.MoveTowards (this.transform.position, new Vector3 (pointname.position.x + 3, pointname.position.y, pointname.position.z), Time.deltaTime);
					} else {
						EnemyAnim.CrossFade ("Fire", 0f);
						Startwalk = false;
						reachpoint = true;
					}
				}

				if (Path == 0 && (killed == false)) {
					if (this.transform.position != new Vector3 (pointname.position.x - 3, pointname.position.y, pointname.position.z)) {
						EnemyAnim.CrossFade ("GoRight", 0f);
						this.transform.position = Vector3.MoveTowards (this.transform.position, new Vector3 (pointname.position.x - 3, pointname.position.y, pointname.position.z), Time.deltaTime);
					} else {
						EnemyAnim.CrossFade ("Fire", 0f);
						Startwalk = false;
						reachpoint = true;
					}
				}
				if (Path == 2 && (killed == false)) {
					if (this.transform.position != new Vector3 (pointname.position.x, pointname.position.y, pointname.position.z + 3)) {
						EnemyAnim.CrossFade ("GoRight", 0f);
						this.transform.position = Vector3.MoveTowards (this.transform.position, new Vector3 (pointname.position.x, pointname.position.y, pointname.position.z + 3), Time.deltaTime);
					} else {
						EnemyAnim.CrossFade ("Fire", 0f);
						Startwalk = false;
						reachpoint = true;
					}
				}
				if (Path == 3 && (killed == false)) {
					if (this.transform.position != new Vector3 (pointname.position.x, pointname.position.y, pointname.position.z - 3)) {
						EnemyAnim.CrossFade ("GoRight", 0f);
						this.transform.position = Vector3.MoveTowards (this.transform.position, new Vector3 (pointname.position.x, pointname.position.y, pointname.position.z - 3), Time.deltaTime);
					} else {
						EnemyAnim.CrossFade ("Fire", 0f);
						Startwalk = false;
						reachpoint = true;
					}
				}
			}
			if (killed == false) {
				this.transform.LookAt (Playertransform);
			}
			// Keeps only the yaw from LookAt, so the enemy stays upright even when the player
			// transform is higher or lower than it.
			this.transform.rotation = Quaternion.Euler (0f, this.transform.rotation.eulerAngles.y, 0f);
		} else {
			EnemyAnim.Play ("Idle");
			this.GetComponent<AudioSource>().enabled = false;
		}
		if (killed) {
			this.GetComponent<AudioSource> ().Stop ();
		}
		// EnemyFire clears EnemyFirebool before its first wait, so only one firing coroutine runs
		// at a time.
		if ((EnemyFirebool == true) && (killed == false) && (reachpoint == true)) {
			StartCoroutine (EnemyFire ());
			this.GetComponent<AudioSource> ().Play ();
		}


	}
	private IEnumerator waittoshoot () {
		Startshoot = true;
		partfire.SetActive (true);
		yield return new WaitForSeconds (1);
		partfire.SetActive (false);
		Startshoot = false;
	}
	private IEnumerator waittowalk () {
		yield return new WaitForSeconds (walkDelay);
		Startwalk = true;
	}


	private IEnumerator waittodelete () {
		yield return new WaitForSeconds (7);
		Destroy (this.gameObject);
	}


	/// <summary>
	/// Subtracts damage from enemyHP. Death logic runs only once: later hits lower HP further but never
	/// count a second kill.
	/// </summary>
	public void kill (int damage) {
		enemyHP = enemyHP - damage;
		if (enemyHP <= 0 && killed == false) {
			EnemyAnim.Play ("Die");
			EnemyKill = true;
			// PlayerNav reads this static count to move the player on after every third kill.
			PlayerNav.Enemyskiiled += 1;
			killed = true;
			StartCoroutine (waittodelete ());

		}
	}
		


	private IEnumerator EnemyFire () {
		if (!DeathAnim.death) {
			if (!EnemyKill) {
			EnemyFirebool = false;
				yield return new WaitForSeconds (1);
				hitRoll = Random.Range (0f, 1f);

				// Float Random.Range includes both ends, so roughly 30% of shots hit.
				if (hitRoll <= 0.3f) {
					
					PlayerNav.damaged = true;
					damageRoll = Random.Range (0, 7);
					// damageRoll is 0 to 6: case 0 takes 5, case 1 takes 4 and the other five take
					// 3, so a hit averages about 3.4.
					switch (damageRoll) {
					case 0:
						PlayerHP -= 5;
						break;
					case 1:
						PlayerHP -= 4;
						break;
					case 2:
						PlayerHP -= 3;
						break;
					case 3:
						PlayerHP -= 3;
						break;
					case 4:
						PlayerHP -= 3;
						break;
					case 5:
						PlayerHP -= 3;
						break;
					case 6:
						PlayerHP -= 3;
						break;
					}
					// PlayerHP can go below zero; the text then shows 0 instead.
					if (PlayerHP >= 0) {
						HP.text = PlayerHP.ToString ();
					} else {
						HP.text = "0";
					}
				}
				EnemyFirebool = true;
			}
		}
	}



}
