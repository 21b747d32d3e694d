/*
 * Moves the player along a NavMesh route and spawns enemy waves. The player first heads for
 * point1. AnimControll raises the static Enemyskiiled on each kill, and after every third kill
 * Update sends the player to a random Point1 to Point5 object other than the last one, counting
 * one stage. Reaching a point whose tag matches the current target spawns three enemies from that
 * point's slice of spawnpoints. Once Stage reaches FinishCount, the player heads for point6, where
 * the win panel shows and the menu loads five seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class PlayerNav : MonoBehaviour {
	public GameObject EnemyPrefab;
	/// <summary>
	/// Read in groups of three per point: 0–2 for Point1, 3–5 for Point2, up to 12–14 for Point5,
	/// so at least 15 entries are needed.
	/// </summary>
	public GameObject[] spawnpoints;

	public GameObject point1;
	public GameObject point2;
	public GameObject point3;
	public GameObject point4;
	public GameObject point5;
	public GameObject point6;
	public GameObject Point;

	private NavMeshAgent PlayerPath = null;
	private AnimControll leftright = null;
	/// <summary>
	/// Set by AnimControll when the player is hit; waitred clears it after the one-second red
	/// flash.
	/// </summary>
	public static bool damaged = false;
	private int nextPoint = 0;
	private int FinishCount;
	private int Stage = 0;
	private bool MoveForward;
	/// <summary>
	/// Kill count when the player last moved on; three more kills clear MoveForward so that a new
	/// point can be picked.
	/// </summary>
	private int LastKilles = 0;
	private bool Reded;
	public GameObject Red;

	public static int Enemyskiiled = 0;
	private int i = 0;

	public GameObject YOUWIN;

	GameObject enemyspawned = null;

	private int lastPoint = 1;
	void Start () {
		// Integer Range excludes 13, so 7 to 12 stages come before the final walk to point6.
		FinishCount = UnityEngine.Random.Range (7, 13);
		Debug.Log (FinishCount);
		Debug.Log (Stage);
		// Static values survive scene reloads, so they are reset here.
		Enemyskiiled = 0;
		damaged = false;
		// The screen stays on during headset play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		PlayerPath = GetComponent<NavMeshAgent> ();
		Point = point1;
		PlayerPath.destination = point1.transform.position;
		// Shows an ad only when SDKReklam.Inet is set and one is ready.
		Reklam_Show.AdShowing ();
	}
	private IEnumerator waitred () {
		Reded = true;
		Debug.Log ("REEEED");
		Red.SetActive (true);
		yield return new WaitForSeconds (1);
		Red.SetActive (false);
		damaged = false;
		Reded = false;
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// PlayerHP is static and would carry into the next game, so it is restored before
			// leaving.
			AnimControll.PlayerHP = 100;
			Application.LoadLevel ("Menu");
		}
		if (DeathAnim.death) {
			Red.SetActive (true);
		}
		// Reded keeps a second flash from starting while one is running.
		if (damaged && (!DeathAnim.death) && (Reded==false)) {
			
			StartCoroutine (waitred ());
		}

		if (!DeathAnim.death) {
			if (FinishCount > Stage) {
				// Example: with LastKilles at 3, the sixth kill clears MoveForward, and the modulo
				// test below then picks a new point.
				if (Enemyskiiled == LastKilles +3) {
					MoveForward = false;
				}
				if (Enemyskiiled % 3 == 0 && Enemyskiiled != 0 && MoveForward == false) {
					// Picks one of Point1 to Point5. A
					// repeat of the current point skips this frame and retries on a later frame.
					nextPoint = UnityEngine.Random.Range (1, 6);
					if (lastPoint == nextPoint){
						nextPoint = UnityEngine.Random.Range (1, 6);
					} else {

						Point = GameObject.Find("Point" + nextPoint);
						PlayerPath.destination = Point.transform.position;
						LastKilles = Enemyskiiled;
						// MoveForward stays true until three more kills, so the same kill count
						// does not trigger a second move.
						MoveForward = true;
						lastPoint = nextPoint;
						Stage+= 1;


					}
				}
			} else {
				// Runs every frame once the stages are done, setting point6 as the destination
				// each time.
				Point = point6;
				PlayerPath.destination = Point.transform.position;
			}
		}
	}

	void OnTriggerEnter (Collider other) {
		// Both tags must match, so passing through a point that is not the current target spawns
		// nothing.
		if (other.gameObject.tag == "Point1" && Point.tag == "Point1") {
			
                for (i = 0; i < 3; i++)
                {
                    enemyspawned = Instantiate(EnemyPrefab, spawnpoints[i].transform.position, spawnpoints[i].transform.rotation) as GameObject;
                    leftright = enemyspawned.GetComponent<AnimControll>();
                    leftright.pointname = spawnpoints[i].transform;
                    // Tags x+, x-, z+ and z- map to Path 1, 0, 2 and 3; any other tag keeps the
                    // prefab's Path.
                    if (spawnpoints[i].gameObject.tag == "x+")
                    {
                        leftright.Path = 1;
                    }
                    if (spawnpoints[i].gameObject.tag == "x-")
                    {
                        leftright.Path = 0;
                    }
                    if (spawnpoints[i].gameObject.tag == "z+")
                    {
                        leftright.Path = 2;
                    }
                    if (spawnpoints[i].gameObject.tag == "z-")
                    {
                        leftright.Path = 3;
                    }

                }
        }
		if (other.gameObject.tag == "Point2" && Point.tag == "Point2") {
				for (i = 0; i < 3; i++) {
					// Same as the Point1 block, using spawnpoints 3 to 5.
					enemyspawned = Instantiate (EnemyPrefab, spawnpoints [i + 3].transform.position, spawnpoints [i + 3].transform.rotation) as GameObject;
					leftright = enemyspawned.GetComponent<AnimControll> ();
					leftright.pointname = spawnpoints [i + 3].transform;	
					if (spawnpoints [i + 3].gameObject.tag == "x+") {
						leftright.Path = 1;
					}
					if (spawnpoints [i + 3].gameObject.tag == "x-") {
						leftright.Path = 0;
					}
					if (spawnpoints [i + 3].gameObject.tag == "z+") {
						leftright.Path = 2;
					}
					if (spawnpoints [i + 3].gameObject.tag == "z-") {
						leftright.Path = 3;
					}

				}
			
		}
		if (other.gameObject.tag == "Point3" && Point.tag == "Point3") {
				for (i = 0; i < 3; i++) {
					enemyspawned = Instantiate (EnemyPrefab, spawnpoints [i + 6].transform.position, spawnpoints [i + 6].transform.rotation) as GameObject;
					leftright = enemyspawned.GetComponent<AnimControll> ();
					leftright.pointname = spawnpoints [i + 6].transform;	
					if (spawnpoints [i + 6].gameObject.tag == "x+") {
						leftright.Path = 1;
					}
					if (spawnpoints [i + 6].gameObject.tag == "x-") {
						leftright.Path = 0;
					}
					if (spawnpoints [i + 6].gameObject.tag == "z+") {
						leftright.Path = 2;
					}
					if (spawnpoints [i + 6].gameObject.tag == "z-") {
						leftright.Path = 3;
					}

				}
			
		}
		if (other.gameObject.tag == "Point4" && Point.tag == "Point4") {
				for (i = 0; i < 3; i++) {
					enemyspawned = Instantiate (EnemyPrefab, spawnpoints [i + 9].transform.position, spawnpoints [i + 9].transform.rotation) as GameObject;
					leftright = enemyspawned.GetComponent<AnimControll> ();
					leftright.pointname = spawnpoints [i + 9].transform;	
					if (spawnpoints [i + 9].gameObject.tag == "x+") {
						leftright.Path = 1;
					}
					if (spawnpoints [i + 9].gameObject.tag == "x-") {
						leftright.Path = 0;
					}
					if (spawnpoints [i + 9].gameObject.tag == "z+") {
						leftright.Path = 2;
					}
					if (spawnpoints [i + 9].gameObject.tag == "z-") {
						leftright.Path = 3;
					}

				}
			
		}
		if (other.gameObject.tag == "Point5" && Point.tag == "Point5") {
				for (i = 0; i < 3; i++) {
					enemyspawned = Instantiate (EnemyPrefab, spawnpoints [i + 12].transform.position, spawnpoints [i + 12].transform.rotation) as GameObject;
					leftright = enemyspawned.GetComponent<AnimControll> ();
					leftright.pointname = spawnpoints [i + 12].transform;	
					if (spawnpoints [i + 12].gameObject.tag == "x+") {
						leftright.Path = 1;
					}
					if (spawnpoints [i + 12].gameObject.tag == "x-") {
						leftright.Path = 0;
					}
					if (spawnpoints [i + 12].gameObject.tag == "z+") {
						leftright.Path = 2;
					}
					if (spawnpoints [i + 12].gameObject.tag == "z-") {
						leftright.Path = 3;
					}

				}
			
		}

		if (other.gameObject.tag == "Point6" && Point.tag == "Point6") {
			YOUWIN.SetActive (true);
			// Same static reset as on Escape, done before the delayed return to Menu.
			AnimControll.PlayerHP = 100;
			StartCoroutine (RESTART ());
		}
	}

	private IEnumerator RESTART () {
		yield return new WaitForSeconds (5f);
		Application.LoadLevel ("Menu");
	}
}
