/*
 * Scales a popup once, on the first frame NGUI's current camera exists, sizing its Bg sprite
 * relative to screen width and density. Update retries every frame until it succeeds, then
 * m_isResize skips further work.
 */
using UnityEngine;

public class PopUpResize : MonoBehaviour 
{
	bool m_isResize = false;
	public void Resize()
	{
		if (true==m_isResize) return;
		if (null==UICamera.currentCamera)
			return;
		GameObject bgObject = transform.FindChild( "Bg").gameObject;
		UI2DSprite bgSprite = bgObject.GetComponent< UI2DSprite>();
		Bounds spriteRect = NGUIMath.CalculateRelativeWidgetBounds( UICamera.currentCamera.transform, bgSprite.transform);
		float popUpSpriteWidthSize = spriteRect.size.x;
		
		
		UIPanel rootPanel = GameObject.Find( "UI Root").GetComponent< UIPanel>();
			
		// Scales 300 by dpi/160, then steps 150 upward until reaching it: dpi 480 gives 900, the
		// loop stops at 900, and 0.9 makes 810.
		float targetWidth = 300.0f * (Screen.dpi/160.0f);
		float defaultSpriteDpi = 150.0f;
		while( defaultSpriteDpi < targetWidth)
			defaultSpriteDpi += 150.0f;
		
		if (true == SystemInfo.deviceModel.Contains( "SM-N900"))
			defaultSpriteDpi += 150.0f;
		
		defaultSpriteDpi *= 0.9f;
		float rate = ( (defaultSpriteDpi) / (Screen.width))/ (popUpSpriteWidthSize / rootPanel.width) * 1.1f;
		transform.localScale = new Vector3( rate, rate);
		m_isResize = true;
	}
	void Update()
	{
		Resize();
	}
}
