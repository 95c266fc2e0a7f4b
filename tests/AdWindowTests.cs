using UnityEngine;
using Xunit;

public class AdWindowTests
{
	[Fact]
	public void TheAdMessageOpensTheStoreAndGoesBack()
	{
		Play.Mission();
		int backs = 0;
		GameController.Instance.ShowAd(() => backs++, "More from us");
		AdMessage window = AdMessage.Instance;
		// Keep the first picture so a second Show can be checked to pick a different one.
		GameObject picture = System.Array.Find(window.messages, m => m.activeSelf);
		Assert.True(window.canvas.activeSelf);
		Assert.Equal("More from us", window.titleTxt.text);
		window.CenterBtnAct();
		Assert.Contains("OpenURL: https://play.example/more", Play.Said());
		Assert.False(window.canvas.activeSelf);
		Assert.Equal(1, backs);
		window.Show(null, "");
		Assert.NotSame(picture, System.Array.Find(window.messages, m => m.activeSelf));
	}

	[Fact]
	public void TheAdStoreHidesItsAdWhileOpen()
	{
		Play.Fresh();
		Scenes.storeWindow = true;
		Scenes.Start("Mission");
		Scenes.Run(0.1f);
		AdStore store = (AdStore)AdMessage.Instance;
		bool back = false;
		// Drop the scene start output so the next assert compares only what ShowAd prints.
		Play.Forget();
		GameController.Instance.ShowAd(() => back = true, "");
		// Equal, not Contains: opening the store window hides the banner and prints nothing else.
		Assert.Equal("Banner banner-unit hidden\n", Play.Said());
		Assert.True(store.canvas.activeSelf);
		store.ShowStore();
		Assert.Contains("OpenURL: https://play.example/more\nBanner banner-unit shown at Bottom", Play.Said());
		Assert.False(store.canvas.activeSelf);
		Assert.True(back);
	}

	static InAdWindow Window()
	{
		Play.Fresh();
		InAdWindow window = Scenes.Add<InAdWindow>("InAdWindow");
		window.promos = new[] { new Texture(), new Texture() };
		window.btnStore = new TouchButton();
		window.btnClose = new TouchButton();
		window.textstyle = new GUIStyle();
		window.heigthProp = 0.5f;
		window.closeBtnProp = 10;
		window.centerImgProp = new Rect(0.1f, 0.1f, 0.8f, 0.8f);
		window.transitionSpeed = 2;
		window.playstoreURL = "https://play.example/promo";
		// One short frame runs so the window's start-up code has finished before a test uses it.
		Scenes.Run(0.04f);
		return window;
	}

	static void Tap(TouchButton button)
	{
		// Taps the centre of the button's rect.
		Scenes.Tap(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
	}

	[Fact]
	public void ThePromoWindowClosesAndOpensTheStore()
	{
		InAdWindow window = Window();
		int closed = 0;
		window.Show(() => closed++);
		Texture first = window.centerImage;
		// Half a second passes before any tap, because taps made right after Show are ignored.
		Scenes.Run(0.5f);
		Tap(window.btnStore);
		Assert.Contains("OpenURL: https://play.example/promo", Play.Said());
		Tap(window.btnClose);
		Assert.Equal(1, closed);
		Assert.False(window.enabled);
		window.Show(null);
		Assert.NotSame(first, window.centerImage);
	}

	[Fact]
	public void ThePromoWindowIgnoresTapsForItsFirstMoment()
	{
		InAdWindow window = Window();
		bool closed = false;
		window.Show(() => closed = true);
		// No time has run since Show, so both taps must be ignored.
		Tap(window.btnClose);
		Tap(window.btnStore);
		Assert.False(closed);
		Assert.True(window.enabled);
		Assert.DoesNotContain("OpenURL", Play.Said());
	}
}
