/*
 * Tests the screen that lists other games. The first test shows it with a back callback, opens a
 * game's link through its button, and goes back. The second checks that each game entry picks the
 * URL field that matches the platform, with the unknown platform using the site link.
 */
using UnityEngine;
using Xunit;

public class MoreGamesTests
{
	[Fact]
	public void TheScreenOpensTheSiteLinkAndGoesBack()
	{
		Play.Fresh();
		Scenes.Start("Menu");
		Scenes.Run(0.1f);
		Assert.False(Scenes.moreGames.gameObject.activeSelf);
		bool back = false;
		Scenes.moreGames.Show(() => back = true);
		Assert.True(Scenes.moreGames.gameObject.activeSelf);
		Scenes.games[1].OnClick();
		Assert.Contains("OpenURL: https://games.example/deep-sub", Play.Said());
		Scenes.moreGames.Back();
		Assert.False(Scenes.moreGames.gameObject.activeSelf);
		// Back runs the callback that was handed to Show.
		Assert.True(back);
	}

	[Fact]
	public void EachPlatformGetsItsStoreLink()
	{
		Play.Fresh();
		Scenes.Menu();
		GameStoreInfo game = Scenes.games[0];
		Assert.Equal(game.googlePlayUrl, game.GetPlatformURL(StateKeeper.Platform.ANDROID));
		Assert.Equal(game.itunesUrl, game.GetPlatformURL(StateKeeper.Platform.IOS));
		Assert.Equal(game.amazonUrl, game.GetPlatformURL(StateKeeper.Platform.AMAZON));
		Assert.Equal(game.msUrl, game.GetPlatformURL(StateKeeper.Platform.WINDOWS_PHONE));
		Assert.Equal(game.siteUrl, game.GetPlatformURL(StateKeeper.Platform.UNKNOWN));
		// The test host reports the UNKNOWN platform, the case that maps to siteUrl.
		Assert.Equal(StateKeeper.Platform.UNKNOWN, StateKeeper.Instance.CurrentPlatform());
	}
}
