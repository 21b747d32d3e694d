using UnityEngine;

/// <summary>
/// Area hit: any collider whose tag contains "Enemy" makes its root's AnimControll take 100 damage,
/// which kills it outright.
/// </summary>
public class GunBullRadius : MonoBehaviour {
	private AnimControll enemy;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	private void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag.Contains ("Enemy")) {
			// Depends on AnimControll being on the root of the enemy hierarchy.
			enemy = other.gameObject.transform.root.GetComponent<AnimControll> ();
			enemy.kill (100);

			}

	}
}
