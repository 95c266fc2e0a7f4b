/*
 * Store popup that hides the adinfo ad while its canvas is open and shows it again on close.
 */
using UnityEngine;

public class AdStore : AdMessage 
{
	public AD.AdInfo adinfo;
	// Use this for initialization
	void Start () 
	{
		canvas.SetActive(false);
	}
	
	public override void Show(System.Action callback, string title)
	{
		this.callback = callback;
		
		if (AD.Singleton.instance != null) {
			AD.Singleton.instance.Hide (adinfo);
		}
		
		canvas.SetActive(true);
	}
	
	/// <summary>
	/// Hides rather than overrides AdMessage.Back, so a call through an AdMessage reference runs
	/// the base version.
	/// </summary>
	public void Back()
	{
		if (AD.Singleton.instance != null) {
			AD.Singleton.instance.Show(adinfo);
		}
		
		canvas.SetActive(false);
		if(callback != null)
			callback();
	}

	public void ShowStore()
	{
		OpenStoreURL();
		Back();
	}
}
