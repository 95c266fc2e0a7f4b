/*
 * Builds the menu and mission scenes in code and plays one session through them as a player would.
 * Scenes.Start gives Host the two level names and a builder, asks for a level and steps one frame
 * so Menu or Mission runs. Run steps 20 ms frames and sends OnTriggerEnter by distance, and Tap
 * clicks and steps two frames. The builders store the objects a player touches in static fields,
 * which Main reads to press buttons, hit an enemy and end the mission, with the mode and outcome
 * taken from its arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AD;

/// <summary>
/// The engine's part of the start: builds the game's two scenes in code as the editor would
/// (objects, components, the fields the inspector sets, tags), runs frames, and presses what a
/// player would press. The tests build their scenes with the same functions.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Set each time Menu or Mission builds, so after a level change these point at the newest
	/// scene's objects.
	/// </summary>
	public static ProfileNewUI profiles;
	public static ChooseControllerUI controls;
	public static MoreGamesScreen moreGames;
	public static GameStoreInfo[] games;
	/// <summary>
	/// ship, tank, vehicle and launcher are the mission's four enemies, matching the enemies count
	/// of 4 given to its Mission.
	/// </summary>
	public static ShipAI ship;
	public static TankAI tank;
	public static VehicleAI vehicle;
	public static MissileShooterAI launcher;
	/// The mission scene's ad window: an AdStore (store form) in place of the AdMessage.
	public static bool storeWindow;

	/// <summary>
	/// Collider and waypoint pairs now within 5 units. Tuple compares both parts by value, so a
	/// pair is added once on entry and not sent again until the collider has been 5 or more away.
	/// </summary>
	static HashSet<Tuple<Collider, WayPointController>> inTrigger = new HashSet<Tuple<Collider, WayPointController>>();

	public static T Add<T>(string name, string tag = "Untagged") where T : Component, new()
	{
		return new GameObject(name) { tag = tag }.AddComponent<T>();
	}

	static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static AudioSource Audio(string name) { return Add<AudioSource>(name); }

	/// <summary>Asks for the level as the game does and runs the frame that builds it; its objects start on the next.</summary>
	public static void Start(string level)
	{
		Host.levels = new[] { "Menu", "Mission" };
		// Any name other than Menu builds the mission scene.
		Host.build = name => { if(name == "Menu") Menu(); else Mission(); };
		Application.LoadLevel(level);
		Host.Step(0.02f);
	}

	/// <summary>
	/// Runs frames of 20 ms, playing the physics' part: a collider coming within 5 units of a
	/// waypoint enters its trigger.
	/// </summary>
	public static void Run(float seconds)
	{
		// The frame count is seconds/0.02 rounded, so Run(0.1f) steps 5 frames, Run(0.04f) 2 and
		// Run(2.5f) 125.
		for(int frame = 0; frame < Math.Round(seconds / 0.02f); frame++)
		{
			Host.Step(0.02f);
			// Both object lists are read after the step, so objects switched on in this frame take
			// part; a collider is never tested against the waypoint on its own object.
			foreach(WayPointController wp in Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<WayPointController>()).Where(w => w != null))
				foreach(Collider c in Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>()).Where(c => c != null && c.gameObject != wp.gameObject))
				{
					Tuple<Collider, WayPointController> pair = Tuple.Create(c, wp);
					// Example: the tank starts 40 units short of WayPoint1 and moves 20 units a
					// second, so it comes within 5 after about 1.75 s and enters once.
					if(Vector3.Distance(c.transform.position, wp.transform.position) >= 5)
						inTrigger.Remove(pair);
					else if(inTrigger.Add(pair))
					{
						Console.WriteLine(c.gameObject.name + " enters the trigger of " + wp.gameObject.name);
						// DontRequireReceiver lets a waypoint without an OnTriggerEnter method
						// take the message without an error; the collider is passed as its
						// argument.
						wp.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
					}
				}
		}
	}

	/// <summary>Taps the screen at a GUI point (y down) and runs the frames of the press and the release.</summary>
	public static void Tap(float x = 1, float y = 1)
	{
		// GUI y runs down from the top and screen y up from the bottom, so y is flipped; the
		// default taps one unit in from the top-left corner.
		Host.Click(x, Screen.height - y);
		Run(0.04f);
	}

	/// <summary>
	/// The controls screen is switched off before the profiles screen takes it, so it stays hidden
	/// until shown.
	/// </summary>
	public static void Menu()
	{
		AudioHolder sounds = Add<AudioHolder>("Sounds");
		sounds.click = Audio("Click");
		sounds.cancel = Audio("Cancel");
		sounds.confirm = Audio("ConfirmSound");
		Add<FadeInOut>("Fade").duration = 0.5f;
		controls = Add<ChooseControllerUI>("Controls");
		controls.gameObject.SetActive(false);

		profiles = Add<ProfileNewUI>("Profiles");
		profiles.confirm = Dialog();
		profiles.chooseCont = controls;
		profiles.nextScene = "Mission";
		profiles.buttons = new ProfileButton[3];
		// Three slots, each with its status text, label, icon and button on one object and its
		// erase button on an object of its own.
		for(int i = 0; i < 3; i++)
		{
			ProfileButton button = profiles.buttons[i] = Add<ProfileButton>("Slot " + (i + 1));
			button.statTxt = button.gameObject.AddComponent<Text>();
			button.centerTxt = button.gameObject.AddComponent<Text>();
			button.centerTxt.text = "Create profile";
			button.icon = button.gameObject.AddComponent<Image>();
			button.centerBtn = button.gameObject.AddComponent<Button>();
			button.eraseBtn = Add<Button>("Erase " + (i + 1));
		}

		moreGames = Add<MoreGamesScreen>("MoreGames");
		// Each store page name is the game's name lower-cased with spaces as hyphens, so Sky Racer
		// gives sky-racer; gamesScreen points each entry back at the screen.
		games = new[] { "Sky Racer", "Deep Sub" }.Select(name =>
		{
			GameStoreInfo game = Add<GameStoreInfo>(name);
			string page = name.ToLower().Replace(' ', '-');
			game.gameName = name;
			game.googlePlayUrl = "https://play.example/" + page;
			game.itunesUrl = "https://itunes.example/" + page;
			game.msUrl = "https://ms.example/" + page;
			game.amazonUrl = "https://amazon.example/" + page;
			game.siteUrl = "https://games.example/" + page;
			game.gamesScreen = moreGames;
			return game;
		}).ToArray();
	}

	/// <summary>
	/// Starts switched off, since ConfirmDialog.Confirm is what switches it on; each scene gets a
	/// dialog of its own.
	/// </summary>
	static ConfirmDialog Dialog()
	{
		ConfirmDialog dialog = Inactive("ConfirmDialog").AddComponent<ConfirmDialog>();
		dialog.messageTxt = dialog.gameObject.AddComponent<Text>();
		return dialog;
	}

	/// <summary>
	/// An enemy turned to face back along the z axis toward the player's side, worth 100 points,
	/// with a gun object placed at it and parented to it.
	/// </summary>
	static T Enemy<T>(string name, Vector3 position, float hitPoints, Transform parent) where T : EnemyAI, new()
	{
		GameObject go = new GameObject(name) { tag = "Enemy" };
		go.transform.position = position;
		go.transform.eulerAngles = new Vector3(0, 180, 0);
		go.transform.parent = parent;
		DamageReceiver receiver = go.AddComponent<DamageReceiver>();
		receiver.hitPoints = hitPoints;
		receiver.points = 100;
		go.AddComponent<Collider>();
		T ai = go.AddComponent<T>();
		ai.machinegun = Audio(name + "Gun").transform;
		ai.machinegun.position = position;
		ai.machinegun.parent = go.transform;
		ai.shootDistance = 1000;
		ai.accuracy = 1;
		ai.shootInterval = 0.5f;
		return ai;
	}

	static PathFollower Path(EnemyAI enemy, Transform wayPoint)
	{
		PathFollower path = enemy.gameObject.AddComponent<PathFollower>();
		path.speed = 20;
		path.wayPoint = wayPoint;
		return path;
	}

	/// <summary>The last mission of the game, in the mode StateKeeper holds.</summary>
	public static void Mission()
	{
		Add<ScoreManager>("ScoreManager").streakTime = 3;
		// The enemy count of 4 is the denominator of Mission.KillsProp and KillsBalance.
		Add<MissionManager>("MissionManager").currentMission = new Mission { missionName = "Operation Last Light", missionID = 12, reward = 5000, enemies = 4 };
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(0, 100, 0);
		player.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 200);
		player.AddComponent<MoverController>();
		AirplaneMotion motion = player.AddComponent<AirplaneMotion>();
		motion.life = 80;
		motion.fullLife = 100;
		player.AddComponent<AirplaneCombat>();
		player.AddComponent<ATestPos>();
		new GameObject("AimPoint") { tag = "enemyAimTgt" }.transform.position = new Vector3(0, 100, 50);
		new GameObject("Base") { tag = "DefendTarget" }.transform.position = new Vector3(0, 0, -300);

		Transform enemies = Add<EnemyManager>("Enemies").transform;
		ship = Enemy<ShipAI>("Ship", new Vector3(0, 0, 400), 300, enemies);
		ship.body = Add<Transform>("ShipBody");
		ship.missileLauncher = ship.machinegun;
		ship.missileInterval = 3;
		WayPointController first = Add<WayPointController>("WayPoint1"), second = Add<WayPointController>("WayPoint2");
		first.transform.position = new Vector3(200, 0, 340);
		second.transform.position = new Vector3(240, 0, 340);
		first.gameObject.AddComponent<Collider>();
		second.gameObject.AddComponent<Collider>();
		first.nextWayPoint = second.transform;
		// The two waypoints, 40 units apart, name each other as next, making a loop of two.
		second.nextWayPoint = first.transform;
		tank = Enemy<TankAI>("Tank", new Vector3(200, 0, 300), 200, enemies);
		Path(tank, first.transform);
		vehicle = Enemy<VehicleAI>("Vehicle", new Vector3(-200, 0, 300), 50, enemies);
		Path(vehicle, second.transform);
		vehicle.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		vehicle.render = vehicle.gameObject.AddComponent<MeshRenderer>();
		vehicle.distance = 1000;
		vehicle.randomForce = new Vector3(5, 20, 5);
		vehicle.randomRotation = new Vector3(2, 2, 2);
		launcher = Enemy<MissileShooterAI>("Launcher", new Vector3(-300, 0, 600), 150, enemies);
		launcher.missileInterval = 2;

		AmmoPool ammo = Add<AmmoPool>("AmmoPool");
		ammo.enemyBulletPrefab = Inactive("EnemyBullet");
		// 30 bullets are cloned from the inactive prefab at Start and handed out in turn; Main
		// counts the active ones by their EnemyBullet(Clone) name.
		ammo.size = 30;
		MissilePool missiles = Add<MissilePool>("MissilePool");
		missiles.prefabs = new[] { Inactive("EnemyMissile") };
		missiles.size = 5;
		Add<PilotMessages>("PilotMessages").messages = new[] { Audio("IncomingMissileWarning") };

		UIManager ui = Add<UIManager>("UI");
		ui.uiHangarEnd = Add<UIToolkit>("UIHangarEnd");
		ui.uiText = Add<UIToolkit>("UIText");
		ui.uiGameplay = Add<UIToolkit>("UIGameplay");
		GameController game = Add<GameController>("GameController");
		game.menuScene = "Menu";
		game.confirm = Dialog();
		Add<WeaponManager>("WeaponManager").missiles = 20;
		// CalcRank(5) for a 130 s flight passes 60 and 120 but not 180, so it gives 5 - 2 = 3.
		Add<FreeFlightManager>("FreeFlightManager").targetTimes = new float[] { 60, 120, 180, 240 };
		NewContentController content = Add<NewContentController>("NewContent");
		// ContentUnlocked is true when a profile's missions completed are exactly 1 or 5, for
		// instance after a new profile's first completed mission.
		content.unlockAt = new[] { 1, 5 };
		content.screen = Inactive("NewContentScreen");
		MusicController music = Add<MusicController>("Music");
		music.winMusic = Audio("WinMusic");
		music.loseMusic = Audio("LoseMusic");
		Add<HUD>("HUD").constantWarning = Audio("ConstantWarning");
		Add<ArrowPointerController>("ArrowPointer");
		Add<EnemyCameraControl>("EnemyCamera");
		Add<MinimapCamera>("MinimapCamera");
		Add<AvatarPlayback>("AvatarPlayback");
		Add<RadarCamera>("RadarCamera");
		Add<ScreenInput>("ScreenInput");
		Add<LockTarget>("LockTarget");
		FollowAirplane follow = Add<FollowAirplane>("FollowCamera");
		follow.cam1 = follow.gameObject.AddComponent<Camera>();
		follow.gameObject.AddComponent<Animation>();

		EndMission end = Add<EndMission>("EndMission");
		end.ejectedPilot = new GameObject("EjectedPilot");
		end.backgroundRct = new Rect(0.1f, 0.1f, 0.8f, 0.8f);
		end.statsTextRct = new Rect(0.15f, 0.3f, 0.7f, 0.4f);
		end.leftColumnProp = new Rect(0.15f, 0.3f, 0.4f, 0.4f);
		end.rightColumnProp = new Rect(0.6f, 0.3f, 0.25f, 0.4f);
		end.textProp = 0.1f;
		end.showStatsInterval = 0.3f;
		end.yOffset = 50;
		end.badgeProp = 0.08f;
		// Tags are looked up in Localization; the campaign and survival lists share four of their
		// six tags.
		end.campaignTags = new[] { "END_KILLS", "END_SCORE", "END_STREAK", "END_ARMOR", "END_REWARD", "END_TOTAL" };
		end.survivalTags = new[] { "SURV_KILLS", "END_SCORE", "END_STREAK", "END_ARMOR", "SURV_REWARD", "END_TOTAL" };
		end.freeflightTags = new[] { "END_SCORE", "END_TIME", "END_BEST_TIME" };
		end.badgeTags = new[] { "RANK_1", "RANK_2", "RANK_3", "RANK_4", "RANK_5" };
		// One file name per badge tag, lower-cased, so RANK_1 gives rank_1.png.
		end.badgesFileNames = end.badgeTags.Select(tag => tag.ToLower() + ".png").ToArray();
		end.enemiesKilledBonus = 1000;
		end.killstreakBonus = 200;
		end.remainingArmorBonus = 500;
		end.endGame = true;

		EndingSequence ending = Add<EndingSequence>("EndingSequence");
		ending.textures = new[] { new Texture { name = "slide1" }, new Texture { name = "slide2" } };
		ending.waitingTime = new[] { 1f, 1f };
		ending.tags = new[] { "END_MSG_1", "END_MSG_2" };
		ending.typingInterval = 0.02f;
		ending.betweenMessagesInterval = 0.5f;
		ending.audioSrc = Audio("EndingMusic");
		ending.cam = Inactive("EndingCamera").AddComponent<Camera>();
		ending.panel = Inactive("EndingPanel");
		ending.panelRenderer = ending.panel.AddComponent<MeshRenderer>();
		ending.textAreaProp = new Rect(0.1f, 0.2f, 0.8f, 0.6f);

		// Each ad name gets a CACHE entry followed by a SHOW entry; the interstitial's SHOW is
		// marked executeAtEnd.
		AdBehaviour ads = Add<AdBehaviour>("Ads");
		ads.ads = new[]
		{
			new AdInfo { adType = AdInfo.AdType.BANNER, adAction = AdInfo.AdAction.CACHE, adName = "banner", adUnitStdFreeAnd = "banner-unit", position = AdInfo.AdPosition.Bottom },
			new AdInfo { adType = AdInfo.AdType.BANNER, adAction = AdInfo.AdAction.SHOW, adName = "banner" },
			new AdInfo { adType = AdInfo.AdType.INTERSTITIAL, adAction = AdInfo.AdAction.CACHE, adName = "inters", adUnitStdFreeAnd = "inters-unit" },
			new AdInfo { adType = AdInfo.AdType.INTERSTITIAL, adAction = AdInfo.AdAction.SHOW, adName = "inters", executeAtEnd = true },
		};
		ads.adMessagePref = AdWindow<AdMessage>();
		// The cast below holds because AdWindow<AdStore> added an AdStore, which
		// GetComponent<AdMessage> finds as an AdMessage; the store window gets the banner's SHOW
		// entry.
		ads.androidMessagePref = AdWindow<AdStore>();
		((AdStore)ads.androidMessagePref.GetComponent<AdMessage>()).adinfo = ads.ads[1];
		ads.usePlatformSpecific = storeWindow;
	}

	/// <summary>A prefab of the ad message window with two pictures.</summary>
	static GameObject AdWindow<T>() where T : AdMessage, new()
	{
		T window = Inactive("AdMessage").AddComponent<T>();
		window.messages = new[] { new GameObject("AdPicture1"), new GameObject("AdPicture2") };
		window.canvas = new GameObject("AdCanvas");
		window.titleTxt = window.canvas.AddComponent<Text>();
		window.siteURL = "https://studio.example";
		window.playstoreURL = "https://play.example/more";
		window.amazonURL = "https://amazon.example/more";
		return window.gameObject;
	}

	/// <summary>Every text on the screen that is not hidden.</summary>
	public static IEnumerable<string> ScreenTexts()
	{
		// Lazy: the texts are read when the result is enumerated, not when this is called.
		return UIManager.Instance.uiText.texts.SelectMany(t => t.textInstances).Where(t => !t.hidden).Select(t => t.text);
	}
}

public static class Program
{
	static void Say(string line) { Console.WriteLine("-- " + line); }

	public static void Main(string[] args)
	{
		// The first argument picks the mode, campaign by default; survival and freeflight are the
		// other two names, and any other name means campaign.
		string mode = args.Length > 0 ? args[0] : "campaign";
		// The mission counts as won unless the second argument is exactly lost.
		bool won = args.Length < 2 || args[1] != "lost";
		StateKeeper.Instance.GameMode = mode == "survival" ? StateKeeper.gameMode.SURVIVAL : mode == "freeflight" ? StateKeeper.gameMode.FREE_FLIGHT : StateKeeper.gameMode.CAMPAIGN;

		Scenes.Start("Menu");
		Scenes.Run(0.1f);
		Say("More games");
		Scenes.moreGames.Show(() => Say("More games closed"));
		Scenes.games[0].OnClick();
		Scenes.moreGames.Back();

		Say("Profiles");
		Scenes.profiles.Show(null);
		Scenes.profiles.buttons[0].BtnAction();
		Say("Slot 1: " + Scenes.profiles.buttons[0].statTxt.text.Replace("\n", ", "));
		Scenes.profiles.buttons[0].BtnAction();
		// At Fade's duration of 0.5 s, a fade that starts now adds 0.02/0.5 = 0.04 a frame and
		// reaches full black in these 25 frames.
		Scenes.Run(0.5f);
		// Saves control scheme 1 under Controls, hides the screen and runs the callback given to
		// its Show.
		Scenes.controls.Choose(1);
		Scenes.Run(0.1f);

		Say("Mission, " + mode);
		Scenes.Run(6);
		Say("Vehicle hit");
		// 50 damage equals the vehicle's 50 hit points, so they reach 0: VehicleAI.Destroyed runs,
		// and as the first kill ScoreManager adds 100 at multiplier 1.
		Scenes.vehicle.GetComponent<DamageReceiver>().ApplyDamage(50);
		Scenes.Run(1);
		Say("Vehicle thrown at " + Scenes.vehicle.rigidbody.velocity + ", gravity " + Scenes.vehicle.rigidbody.useGravity);
		Scenes.Run(3);
		// Pool objects are told apart by the (Clone) names Instantiate gives them; only
		// switched-on ones are counted.
		Say("Enemy bullets out: " + Host.objects.Count(g => g.name == "EnemyBullet(Clone)" && g.activeSelf) + ", missiles out: " + Host.objects.Count(g => g.name == "EnemyMissile(Clone)" && g.activeSelf) + ", tank at " + Scenes.tank.transform.position);

		Say("Mission " + (won ? "won" : "lost"));
		Player.Instance.currentMission.success = won;
		Player.Instance.currentMission.lostAirplane = !won;
		// Taken before MissionEnded runs: the ending plays only for a won mission on a profile
		// that had not yet finished the game.
		bool ending = won && !Player.Instance.FinishedTheGame;
		EndMission.Instance.MissionEnded();
		if(won)
		{
			if(ending)
			{
				// Six seconds of the ending sequence, then its non-blank screen texts are printed
				// and a tap leaves it.
				Scenes.Run(6);
				Say("Ending: " + string.Join(" / ", Scenes.ScreenTexts().Where(t => t.Trim() != "")));
				Scenes.Tap();
			}
			Scenes.Run(7);
			Say("Result screen: " + string.Join(" / ", Scenes.ScreenTexts().Select(t => t.Replace("\n\n", " "))));
			Say("Ad message open: " + AdMessage.Instance.canvas.activeSelf);
			AdMessage.Instance.Back();
			// Back runs the stored callback, so it is only pressed when the screen was shown and
			// ShowNewContent stored one.
			if(NewContentController.Instance.screen.activeSelf)
			{
				Say("New content unlocked");
				NewContentController.Instance.Back();
			}
			Scenes.Tap();
		}
		else
		{
			Scenes.Run(2.5f);
			Say("Asked: " + GameController.Instance.confirm.messageTxt.text);
			GameController.Instance.confirm.No();
			Scenes.Run(0.1f);
		}

		Say("Saved profile");
		// The profiles screen is shown again to read slot 1's saved status.
		Scenes.profiles.Show(null);
		Say("Slot 1: " + Scenes.profiles.buttons[0].statTxt.text.Replace("\n", ", "));
	}
}
