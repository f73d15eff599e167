using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class admobtest : MonoBehaviour {
	BannerView m_bannerView;

	// Use this for initialization
	void Start () {
        Debug.Log("asdfa");
		// The view is kept, so it is destroyed with this component.
		m_bannerView = new BannerView("ca-app-pub-0000000000000000/0000000000", AdSize.Banner, AdPosition.Bottom);
		m_bannerView.Show();
	}

	void OnDestroy () {
		if(null != m_bannerView)
		{
			m_bannerView.Destroy();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
