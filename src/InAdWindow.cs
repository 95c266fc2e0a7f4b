/*
 * Draws a full-screen promo overlay with IMGUI. Start lays out rectangles from the screen size and
 * disables the component. Show enables it with the current promo image and a fade, and Close
 * disables it, calls back and advances the static promo index. Both buttons ignore presses for
 * 0.45 seconds after showing.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class InAdWindow : MonoBehaviour
{
	public string siteURL;
	public string playstoreURL;
	public string amazonURL;
	public string itunesURL;
	public string facebookURL;
	
	public Texture areaImage;
	public Texture centerImage;
	public Texture background;
	public Texture[] promos;
	
	public float closeBtnProp;
	public float storeBtnProp;
	public float textPropSize;
	public float heigthProp;
	public Color gColor = Color.white;
	
	public string msg;
	public GUIStyle textstyle;
	
	public Rect txtProp;
	public Rect centerImgProp;
	
	protected Rect area;
	protected Rect centerImgRct;
	protected Rect btnRct;
	protected Rect txtRct;
	protected Rect bgRct;
	
	public TouchButton btnStore;
	public TouchButton btnClose;
	
	private float speed = 1f;
	public float transitionSpeed;
	public Color bgColor;
	
	bool waitingBtn = false;
	
	public bool isAmazonBuild;

	private static int picIndex = 0;

	private static InterstitialAd interstitial;

	private string andAdUnitBanner = "ANDROID_BANNER_AD_UNIT_ID";
	private string andAdUnitInters = "ANDROID_INTERSTITIAL_AD_UNIT_ID";

	private string iosAdUnitBanner = "IOS_BANNER_AD_UNIT_ID";
	private string iosAdUnitInters = "IOS_INTERSTITIAL_AD_UNIT_ID";

	void Start()
	{
		SetPosition();
		// Keeps Update and OnGUI from running until Show enables the component.
		this.enabled = false;
	}
	
	private void SetPosition()
	{
		bgRct = new Rect(0, 0, Screen.width, Screen.height);
		area = new Rect();
		
		// Example: on a 1000 by 600 screen with heigthProp 0.5, the area is 850 by 425 at x 75, y
		// 87.5, centred on screen.
		float w = Screen.width*0.85f;
		
		area.width = w;
		area.height = w*heigthProp;
		
		area.x = Screen.width*0.5f - w*0.5f;
		area.y = Screen.height*0.5f - area.height*0.5f;
		
		centerImgRct = RectUtility.PropToRect(centerImgProp, area);
		
		centerImgRct.x += area.x;
		centerImgRct.y += area.y;
		
		// closeBtnProp is a percentage of screen width: 10 on a 1000 pixel screen gives a 100
		// pixel square.
		float btnSize = (closeBtnProp*0.01f)*Screen.width;
		Rect r = new Rect();
		r.height = r.width = btnSize;
		
		float offsetBy = 0.02f*area.height;
		// Centres the button on a point just inside the area's right edge and raises it above the
		// area's top by a fifth of its size.
		r.x = (area.x + area.width - offsetBy) - r.width*0.5f;
		r.y = area.y - r.width*0.2f;
		
		btnClose.SetRectAndArea(r);
		btnClose.onExit = Close;
		
		btnStore.SetRectAndArea(centerImgRct);
		btnStore.onExit = OpenStoreURL;
		
		int textSize = (int)(textPropSize * Screen.height);
		textstyle.fontSize = textSize;
	}

	private ChooseController.Callback callback;

	public void Show(ChooseController.Callback callback)
	{
		this.callback = callback;

		ShowSelfAd();
	}

	private static bool showSelfAd = false;

	private void ShowSelfAd()
	{
		centerImage = promos[picIndex];
		
		this.enabled = true;
		speed = transitionSpeed;
		gColor.a = 0;
		btnStore.texture = btnStore.onNormal = btnStore.onPressed = centerImage;

		// Sets the press guard that Close and OpenStoreURL check; the coroutine clears it 0.45
		// seconds later.
		waitingBtn = true;
		StartCoroutine("WaitingBtn");
	}
	
	private System.Collections.IEnumerator WaitingBtn()
	{
		yield return new WaitForSeconds(0.45f);
		waitingBtn = false;
	}
	
	private void Close()
	{
		if(waitingBtn)
			return;
		
		this.enabled = false;
		if(callback != null)
			callback();

		picIndex++;
		if(picIndex >= promos.Length)
			picIndex = 0;

		speed = -transitionSpeed;
		gColor.a = 1;
	}
	
	private void Update()
	{
		// The fade stops once alpha leaves the 0 to 1 range; with transitionSpeed 2, a fade in
		// takes about half a second.
		if(gColor.a > 1 || gColor.a < 0)
			return;
		
		gColor.a += speed * Time.deltaTime;
	}
	
	private void OpenStoreURL()
	{
		if(waitingBtn)
			return;
		
		string urlToOpen = siteURL;
		
		if(isAmazonBuild)
			urlToOpen = this.amazonURL;
		else
			urlToOpen = this.playstoreURL;
		
		Application.OpenURL(urlToOpen);
	}
	
	void OnGUI()
	{
		// A lower depth draws above other OnGUI calls, so -100 keeps the overlay on top.
		GUI.depth = -100; 
		GUI.color = bgColor;
		GUI.DrawTexture(bgRct, background);
		GUI.color = gColor;

		GUI.DrawTexture(area, areaImage);
		
		btnClose.CheckAndDrawOnGUI();
		btnStore.CheckAndDrawOnGUI();
		
		// Draws the close button's texture again after the store button so it sits above it.
		GUI.DrawTexture(btnClose.rect, btnClose.texture);
		
		GUI.color = Color.white;
	}
}
