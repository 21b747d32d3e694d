/*
 * Prepares the SDK in Awake when a network is reachable and requests an ad in Start. moreVR is
 * shown at start only while online, and every frame SDKReklam.Inet is set to match reachability,
 * for Reklam_Show to read.
 */
using Immersv;
using UnityEngine;

public class ReklamLoad: MonoBehaviour {
	public GameObject moreVR;

	void Awake () {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			SDKReklam.PrepareSDK ();

			moreVR.SetActive (true);

			SDKReklam.Inet = true;
		} 

	}


	void Start () {
		ImmersvSDK.Ads.LoadAd (SDKReklam.PLACEMENT_ID);

		if (Application.internetReachability != NetworkReachability.NotReachable) {
			moreVR.SetActive (true);
		} else {
			moreVR.SetActive (false);
		}
	}

 

	void Update () {

		if (Application.internetReachability != NetworkReachability.NotReachable) {

			SDKReklam.Inet = true;
		} else {
			SDKReklam.Inet = false;
		}
	}
		

}
