using UnityEngine;

public class ColliderPosition : MonoBehaviour {
	[SerializeField]
	public GameObject animation1 = null;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Any object tagged "Bullet" entering this trigger plays "UseWeapon", samples its pose and then
	/// disables the Animation component, which freezes it in that pose.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Bullet") {
			animation1.GetComponent<Animation> ().CrossFade ("UseWeapon", 0f);
			animation1.GetComponent<Animation> ().Sample ();
			animation1.GetComponent<Animation> ().enabled = false;
		}



	}

}
