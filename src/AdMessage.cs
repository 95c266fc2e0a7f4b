/*
 * Shows one of several message panels on a canvas, moving to the next panel on each Back and then
 * invoking the caller's callback. Its store button opens a URL chosen by build type.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdMessage : MonoBehaviour {

	public string siteURL;
	public string playstoreURL;
	public string amazonURL;
	public string itunesURL;
	public string windowsPhoneURL;

	public bool isAmazonBuild;

	public GameObject[] messages;
	public GameObject canvas;
	public Text titleTxt;

	/// <summary>
	/// Static, so the rotation position is shared by all instances and survives scene reloads.
	/// </summary>
	static int picIndex = 0;

	protected System.Action callback;

	private static AdMessage instance = null;
	public static AdMessage Instance{get{return instance;}}

	// Use this for initialization
	void Awake () {
		if (instance != null) 
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
	}

	// Use this for initialization
	void Start () {
		for(int i = 0; i < messages.Length; i++)
		{
			messages[i].SetActive(false);
		}

		canvas.SetActive(false);
	}

	public virtual void Show(System.Action callback, string title)
	{
		titleTxt.text = title;
		this.callback = callback;
		messages[picIndex].SetActive(true);
		canvas.SetActive(true);
	}

	public void Back()
	{
		messages[picIndex].SetActive(false);
		picIndex++;
		// Wraps to the start: with three messages the index goes from 2 to 3, then back to 0.
		picIndex = picIndex >= messages.Length ? 0 : picIndex;
		canvas.SetActive(false);
		if(callback != null)
			callback();
	}

	public void CenterBtnAct()
	{
		OpenStoreURL();

		Back();
	}

	protected void OpenStoreURL()
	{
		string urlToOpen = siteURL;

		// Amazon builds open amazonURL and all others open playstoreURL.
		if(isAmazonBuild)
			urlToOpen = this.amazonURL;
		else
			urlToOpen = this.playstoreURL;

		Application.OpenURL(urlToOpen);

	}
}
