using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class admobtest : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Debug.Log("asdfa");
		// The view lives in a local variable, so this component never keeps or destroys it.
		BannerView bannerView = new BannerView("ca-app-pub-0000000000000000/0000000000", AdSize.Banner, AdPosition.Bottom);
		bannerView.Show();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
