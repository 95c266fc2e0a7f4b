/*
 * Runs the end-of-mission screen: MissionEnded freezes gameplay, computes the score rows for the
 * current game mode, builds the summary panel and then plays either the clear sequence or the
 * failure sequence. Start must run first, because CheckGameMode picks the stat tags whose length
 * SetSizes uses to size the name, position and text arrays. On success a coroutine reveals the
 * rows one by one, credits the score and saves. It then shows an ad whose callback, EndAd, leads
 * either to the new-content screen or to a wait for a tap. On failure it goes to the retry prompt.
 * Two lists collect every sprite and text shown, so the panel can be hidden and restored around
 * the new-content screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndMission : MonoBehaviour {

	private static EndMission instance;
	public GameObject ejectedPilot;

	public GameObject badgesPref;

	/// <summary>
	/// Given as screen proportions; CreateUI overwrites it with the pixel rectangle of the
	/// background.
	/// </summary>
	public Rect backgroundRct;
	public Rect statsTextRct;
	/// <summary>
	/// Proportional areas for the stat name and score columns; SetSizes converts them into
	/// leftColumnRect and rightColumnRect.
	/// </summary>
	public Rect leftColumnProp;
	public Rect rightColumnProp;
	private Rect leftColumnRect;
	private Rect rightColumnRect;

	public Color bgColor;
	public Color textColor;
	public Color pointsColor;
	public Color titleColor;
	public Color goldColor;
	public Color failingColor;

	/// <summary>
	/// Text size as a fraction of the left column's pixel height.
	/// </summary>
	public float textProp;
	private float txtSize;
	private float spacing;

	/// <summary>
	/// Seconds between a row's name and its score, and again before the next row starts.
	/// </summary>
	public float showStatsInterval;
	/// <summary>
	/// Height at which the plane is parked on the result screen; it is also added to the camera's
	/// upward shift.
	/// </summary>
	public float yOffset;
	/// <summary>
	/// Starts as a fraction of the background width; CreateUI replaces it with the pixel size of
	/// each badge, so later code reads it as pixels.
	/// </summary>
	public float badgeProp;

	/// <summary>
	/// Replaced in Start by the tag set for the current game mode; its length fixes the number of
	/// stat rows.
	/// </summary>
	public string[] statsTags;
	public string[] campaignTags;
	public string[] freeflightTags;
	public string[] survivalTags;
	public string[] badgeTags;
	private string[] badgesNames;

	/// <summary>
	/// The sprite at badgeIndex is drawn opaque and the others are faded.
	/// </summary>
	public string[] badgesFileNames;	/// To be instanced 

	private string[] statsNames;
	private string[] statsScores;
	private UIText uiText;
	private UIText uiTextCentered;
	private UISprite backgroundSpt;
	private UITextInstance[] statsNamesInstances;
	private UITextInstance[] statsScoresInstances;
	private List<UISprite> objectsToDeactivate;
	private List<UITextInstance> textsToDeactivate;
	/// <summary>
	/// Screen y of each stat row, shared by its name and score texts.
	/// </summary>
	private int[] yPos;

	/// <summary>
	/// Full bonus for a kill proportion of 1; CampaignScores scales it linearly by KillsProp.
	/// </summary>
	public int enemiesKilledBonus;
	public int killstreakBonus;
	public int remainingArmorBonus;
	/// <summary>
	/// Filled by the score methods and added to Player.Score only when the clear sequence reaches
	/// its end.
	/// </summary>
	private int totalScoreEarned;
	/// <summary>
	/// Rank chosen by the score methods; it indexes both badgesNames and badgesFileNames.
	/// </summary>
	private int badgeIndex;
	public OcclusionArea occlusion;

	public bool endGame;
	/// <summary>
	/// Set only once the panel is complete, so Update ignores earlier taps.
	/// </summary>
	private bool waitingConfirm;

	/// <summary>
	/// Lets the body of EndAd run a single time even if the ad reports back more than once.
	/// </summary>
	private bool backedFromAd;

	public static EndMission Instance { get { return instance; } }

	void Awake() {
		// A second copy destroys its own GameObject and leaves the static instance to the first.
		if (instance != null) {
			Destroy(gameObject);
			return;
		}

		instance = this;
	}

	void Start() {
		// The pilot stays hidden unless the plane was lost.
		ejectedPilot.SetActive (false);
		CheckGameMode();
		SetSizes();
		// Stays disabled until MissionEnded, so Update does no polling during play.
		enabled = false;
		waitingConfirm = false;
	}

	public void MissionEnded () {
		// Reloading the names also resets the rows that CampaignScores appends counts to, so this
		// must come before CalcScores.
		LocalizeText();
		EnemyManager.Instance.gameObject.SetActive(false);
		MissilePool.Instance.Disable();	/// Turn off targets
		CalcScores();
		CreateUI();
		PrepareScreen();
		// Update now runs, but taps do nothing until waitingConfirm is set.
		enabled = true;
		if( Player.Instance.currentMission.success ) {
			// The ending plays only on the first clear of the final mission. Begin sets
			// FinishedTheGame, so later clears go straight to MissionClear, which Begin otherwise
			// calls back after the player taps.
			if( endGame && !Player.Instance.FinishedTheGame ) {
				EndingSequence.Instance.Begin( MissionClear );
			}
			else {
				MissionClear();
			}
		}
		else {
			MissionFailed();
		}
		Player.Instance.RemainingMissiles();
		Analytics.Instance.SendMissionResult( Player.Instance.currentMission );
	}

	void Update() {
		// Disabling first stops a second tap from starting another load.
		if( waitingConfirm && Input.GetMouseButtonDown( 0 ) ) {
			enabled = false;
			GameController.Instance.Load( false );
		}
	}
	
	private void PrepareScreen() {
		MoverController.Instance.enabled = false;
		AirplaneMotion.Instance.enabled = false;
		AirplaneCombat.Instance.enabled = false;
		EnemyCameraControl.Instance.Disable();
		MinimapCamera.Instance.OnPause();
		AvatarPlayback.Instance.Disable();
		RadarCamera.Instance.gameObject.SetActive(false);
		ScreenInput.Instance.Deactivate();
		FollowAirplane.Instance.EndMission();
		ArrowPointerController.Instance.enabled = false;
		HUD.Instance.StopConstantWarning();
		HUD.Instance.Disable();
		LockTarget.Instance.Disable();
		ScoreManager.Instance.Disable();
		// A lost plane shows the ejected pilot shot; otherwise the plane is reset for a rotating
		// camera view.
		if( Player.Instance.CurrentMission.lostAirplane ) {
			FollowAirplane.Instance.cam1.animation.Play("cameraPilot");
			ejectedPilot.SetActive( true );
			AirplaneMotion.Instance.gameObject.SetActive(false);
		}
		else {
			// Parks the plane at x 0, height yOffset, with no rotation, and moves the camera 6 +
			// yOffset up and 20 back along its own axes.
			AirplaneMotion.Instance.transform.position = new Vector3( 0, yOffset, 0 );
			AirplaneMotion.Instance.ResetPlanePosition();
			AirplaneMotion.Instance.transform.rotation = Quaternion.identity;
			FollowAirplane.Instance.transform.Translate( 0, 6+yOffset, -20 );
			FollowAirplane.Instance.cam1.animation.Play("cameraRotating");
		}
		MusicController.Instance.MissionEnded(Player.Instance.currentMission.success);

	}

	private void CheckGameMode() {
		switch( StateKeeper.Instance.GameMode ) {
		case StateKeeper.gameMode.CAMPAIGN:
			statsTags = campaignTags;
			break;
		case StateKeeper.gameMode.FREE_FLIGHT:
			statsTags = freeflightTags;
			break;
		case StateKeeper.gameMode.SURVIVAL:
			statsTags = survivalTags;
			break;
		}
	}

	private void LocalizeText() {
		for( int i=0; i<statsTags.Length; i++ ) {
			// Writes into the array allocated by SetSizes, so SetSizes must have run first.
			statsNames[i] = Localization.GlobalStr( statsTags[i] );
		}
		
		badgesNames = new string[badgeTags.Length];
		for( int i=0; i<badgeTags.Length; i++ ) {
			badgesNames[i] = Localization.GlobalStr( badgeTags[i] );
		}
	}

	private void SetSizes() {
		// The proportional values are overwritten with pixels here, so this conversion happens
		// only once.
		statsTextRct = RectUtility.PropToRect( statsTextRct );
		leftColumnRect = RectUtility.PropToRect( leftColumnProp );
		rightColumnRect = RectUtility.PropToRect( rightColumnProp );

		statsNames = new string[statsTags.Length];
		int stLength = statsNames.Length;
		yPos = new int[stLength];
		statsNamesInstances = new UITextInstance[stLength];

		// Rows share the column height evenly; a 300 px column with 6 stats gives 50 px per row.
		spacing = leftColumnRect.height / stLength;
		txtSize = textProp * leftColumnRect.height;
	}

	private void CreateUI() {
		backgroundRct = RectUtility.PropToRect( backgroundRct );
		backgroundSpt = UIManager.Instance.uiHangarEnd.addSprite( "background.png", (int)backgroundRct.x, (int)backgroundRct.y );
		backgroundSpt.setSize( backgroundRct.width, backgroundRct.height );
		backgroundSpt.color = bgColor;
		backgroundSpt.zIndex = 20;
		backgroundSpt.hidden = true;

		uiText = new UIText(UIManager.Instance.uiText, "Arimo", "Arimo_0.png");
		uiText.alignMode = UITextAlignMode.Left;

		uiTextCentered = new UIText(UIManager.Instance.uiText, "Arimo", "Arimo_0.png");
		uiTextCentered.alignMode = UITextAlignMode.Center;

		// A background 800 px wide with badgeProp 0.1 gives badges 80 px square.
		badgeProp = backgroundRct.width * badgeProp;
}

	private void MissionClear() {
		backgroundSpt.hidden = false;
		StartCoroutine("MissionClearStats");
	}

	private IEnumerator MissionClearStats() {

		objectsToDeactivate = new List<UISprite>();
		textsToDeactivate = new List<UITextInstance>();

		UITextInstance mcomp = uiText.addTextInstance( MissionManager.Instance.CurrentMission.missionName + "\n\n" + Localization.GlobalStr("ING_MISS_CLEAR"), 0, 0, txtSize);
		mcomp.parentUIObject = backgroundSpt;
		mcomp.positionFromCenter(-0.4f, 0f);
		mcomp.color = titleColor;

		objectsToDeactivate.Add(backgroundSpt);
		textsToDeactivate.Add( mcomp );

		// Every row but the last shows its name, then its score after showStatsInterval, then
		// waits again; with 6 rows and 0.5 s this takes 5 s before the total appears.
		for( int i=0; i<statsNames.Length-1; i++ ) {
			yPos[i] = (int)(leftColumnRect.y + spacing * i);
			statsNamesInstances[i] = uiText.addTextInstance( statsNames[i], (int)leftColumnRect.x, yPos[i], txtSize );
			statsNamesInstances[i].color = textColor;
			statsNamesInstances[i].zIndex = -10;
			yield return new WaitForSeconds( showStatsInterval );
			statsScoresInstances[i] = uiText.addTextInstance( statsScores[i], (int)rightColumnRect.x, yPos[i], txtSize );
			statsScoresInstances[i].color = pointsColor;
			// The score pops in at 1.5 times size and eases down to the title's scale.
			statsScoresInstances[i].scaleFromTo( showStatsInterval*0.8f, new Vector3(1.5f, 1.5f, 1.5f),
			                                    mcomp.scale, Easing.Circular.easeOut );
			yield return new WaitForSeconds( showStatsInterval );
			textsToDeactivate.Add( statsNamesInstances[i] );
			textsToDeactivate.Add( statsScoresInstances[i] );
		}

		// The last row is the total; it is shown at once in gold and bounces up to 1.5 times size.
		int index = statsNames.Length-1;
		yPos[index] = (int)(leftColumnRect.y + spacing * index );
		statsNamesInstances[index] = uiText.addTextInstance( statsNames[index], (int)leftColumnRect.x, yPos[index], txtSize );
		statsNamesInstances[index].color = goldColor;
		statsScoresInstances[index] = uiText.addTextInstance( statsScores[index], (int)rightColumnRect.x, yPos[index], txtSize );
		statsScoresInstances[index].color = goldColor;
		statsScoresInstances[index].autoRefreshPositionOnScaling = false;
		statsScoresInstances[index].scaleTo( 0.5f, new Vector3(1.5f, 1.5f, 1.5f), Easing.Bounce.easeOut );
		textsToDeactivate.Add( statsNamesInstances[index] );
		textsToDeactivate.Add( statsScoresInstances[index] );

		// The rank label uses the localized badge name at badgeIndex.
		mcomp = uiTextCentered.addTextInstance( Localization.GlobalStr( "ING_RANK" ) + ": " + badgesNames[badgeIndex], 0, 0, txtSize);
		mcomp.parentUIObject = backgroundSpt;
		mcomp.positionFromCenter(0.13f, 0f);
		textsToDeactivate.Add(mcomp);
		
		/// Badges - Stars
		UIHorizontalLayout layout = new UIHorizontalLayout( 0 );
		layout.parentUIObject = backgroundSpt;
		layout.beginUpdates();
		// Each badge is laid out in one horizontal row inside the background and tracked for
		// hiding.
		for( int i=0; i<badgesFileNames.Length; i++ ) {
			UISprite sptTmp = UIManager.Instance.uiHangarEnd.addSprite( badgesFileNames[i], 0, 0 );
			sptTmp.setSize( badgeProp, badgeProp);
			sptTmp.parentUIObject = backgroundSpt;
			// Badges other than the earned one keep their color but drop to alpha 0.1.
			if( i != badgeIndex ) {
				Color col = sptTmp.color;
				col.a = 0.1f;
				sptTmp.color = col;
			}
			layout.addChild(sptTmp);
			objectsToDeactivate.Add( sptTmp );
		}
		layout.zIndex = -10;
		layout.positionFromCenter(0.175f, -0.3f);
		layout.endUpdates();

		yield return new WaitForSeconds( 0.5f );
		// endGame chooses between the game-complete text and the mission-complete text.
		mcomp = uiTextCentered.addTextInstance( endGame?Localization.GlobalStr("ING_GAME_COMP"):Localization.GlobalStr("ING_MISS_COMP"), 0, 0,
				txtSize + (txtSize*0.5f));
		mcomp.parentUIObject = backgroundSpt;
		mcomp.positionFromCenter(0.35f, 0f);
		mcomp.autoRefreshPositionOnScaling = false;
		mcomp.scaleFromTo( 0.5f, new Vector3(1.5f, 1.5f, 1.5f), mcomp.scale, Easing.Bounce.easeOut );
		textsToDeactivate.Add(mcomp);

		yield return new WaitForSeconds(2.0f);
		mcomp = uiTextCentered.addTextInstance( Localization.GlobalStr("ING_TOUCH"), 0, 0, txtSize);
		mcomp.scaleFromTo( 0.5f, new Vector3(1.5f, 1.5f, 1.5f), mcomp.scale, Easing.Circular.easeOut );
		mcomp.parentUIObject = backgroundSpt;		
		mcomp.positionFromCenter(0.4f, 0f);
		textsToDeactivate.Add(mcomp);

		// The score is credited only after the reveal finishes; free flight also records the
		// flight time, and both paths save before the ad.
		Player.Instance.Score += totalScoreEarned;
		if( StateKeeper.Instance.GameMode == StateKeeper.gameMode.FREE_FLIGHT ) {
			Player.Instance.AddMissionResult( badgeIndex, FreeFlightManager.Instance.GetTime() );
		}
		else {
			Player.Instance.AddMissionResult( badgeIndex );
		}
		Player.Instance.SaveStatus();

		// The UI layers stay off while the ad shows; EndAd turns them back on.
		UIManager.Instance.uiGameplay.gameObject.SetActive( false );
		UIManager.Instance.uiText.gameObject.SetActive( false );
		UIManager.Instance.uiHangarEnd.gameObject.SetActive( false );
		GameController.Instance.ShowAd( EndAd, string.Empty );
	}

	private void MissionFailed() {
		backgroundSpt.hidden = false;
		StartCoroutine("MissionFailing");
	}

	private IEnumerator MissionFailing() {
		// The failure path shows one enlarged message for 2 s and goes straight to the retry
		// prompt.
		objectsToDeactivate = new List<UISprite>();
		objectsToDeactivate.Add( backgroundSpt );

		UITextInstance mcomp = uiTextCentered.addTextInstance( Localization.GlobalStr("ING_M_FAIL"), 0, 0, txtSize + (txtSize*0.5f) );
		mcomp.parentUIObject = backgroundSpt;
		mcomp.color = failingColor;
		mcomp.positionCenter();
		mcomp.autoRefreshPositionOnScaling = false;
		mcomp.scaleFromTo( 1.5f, new Vector3( 1.5f, 1.5f, 1.5f ), mcomp.scale, Easing.Circular.easeOut );

		yield return new WaitForSeconds(2.0f);
		CheckRetry();
	}

	private void CheckUnlockContent() {
		if( NewContentController.Instance.ContentUnlocked() ) {
			// Everything on the panel is hidden while the new-content screen is up;
			// BackFromNewContent shows it again.
			for( int i=0; i<objectsToDeactivate.Count; i++ ) {
				objectsToDeactivate[i].hidden = true;
			}
			for( int i=0; i<textsToDeactivate.Count; i++ ) {
				textsToDeactivate[i].hidden = true;
			}
			NewContentController.Instance.ShowNewContent( BackFromNewContent );
		}
		else {
			waitingConfirm = true;
		}
	}

	private void BackFromNewContent() {
		for( int i=0; i<objectsToDeactivate.Count; i++ ) {
			objectsToDeactivate[i].hidden = false;
		}
		for( int i=0; i<textsToDeactivate.Count; i++ ) {
			textsToDeactivate[i].hidden = false;
		}
		waitingConfirm = true;
	}

	private void EndAd() {
		// Any call after the first returns here.
		if( backedFromAd )
			return;
		backedFromAd = true;
		Debug.Log("END AD");
		UIManager.Instance.uiGameplay.gameObject.SetActive( true );
		UIManager.Instance.uiText.gameObject.SetActive( true );
		UIManager.Instance.uiHangarEnd.gameObject.SetActive( true );
		if( Player.Instance.currentMission.success )
			CheckUnlockContent();
		else
			CheckRetry();
	}
	
	private void CheckRetry() {
		// The layers are hidden while GameController asks whether to retry.
		UIManager.Instance.uiGameplay.gameObject.SetActive( false );
		UIManager.Instance.uiText.gameObject.SetActive( false );
		UIManager.Instance.uiHangarEnd.gameObject.SetActive( false );
		GameController.Instance.CheckRetry( ConfirmRetry, DeniedRetry );
	}
	
	private void ConfirmRetry() {
		// Retry reloads the scene that is already loaded.
		WeaponManager.Instance.Retry();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	private void DeniedRetry() {
		enabled = false;
		GameController.Instance.Load (false);
	}

	private void CalcScores() {
		switch( StateKeeper.Instance.GameMode ) {
		case StateKeeper.gameMode.CAMPAIGN:
			CampaignScores();
			break;
		case StateKeeper.gameMode.FREE_FLIGHT:
			FreeFlightScores();
			break;
		case StateKeeper.gameMode.SURVIVAL:
			SurvivalScores();
			break;
		}
	}

	private void FreeFlightScores() {
		Mission mission = MissionManager.Instance.CurrentMission;
		ScoreManager scores = ScoreManager.Instance;
		statsScores = new string[statsNames.Length];
		statsScoresInstances = new UITextInstance[statsNames.Length];
		
		float timeMission = FreeFlightManager.Instance.GetTime();
		float prevTime = Player.Instance.GetMissionTime(mission.missionID);
		// Keeps the smaller of the stored time and this run's time; a stored 42.0 and a run of
		// 38.5 show 38.5.
		prevTime = prevTime < timeMission ? prevTime : timeMission;
		
		totalScoreEarned += scores.TotalMissionScore;
		statsScores[0] = scores.TotalMissionScore.ToString("N2");
		statsScores[1] = Timer.FormatFloatTime( timeMission );
		statsScores[2] = Timer.FormatFloatTime( prevTime );
		
		// The rank is taken as one-based: rank 3 gives index 2, and rank 0 or lower is clamped to
		// index 0.
		badgeIndex = FreeFlightManager.Instance.CalcRank( badgesNames.Length ) - 1;
		badgeIndex = badgeIndex < 0 ? 0 : badgeIndex;
	}
	
	private void SurvivalScores() {
		// Survival shows the same rows as the campaign.
		CampaignScores();
	}
	
	private void CampaignScores() {
		Mission mission = MissionManager.Instance.CurrentMission;
		ScoreManager scores = ScoreManager.Instance;
		MissionResult currentMission = Player.Instance.currentMission;
		statsScores = new string[statsNames.Length];
		statsScoresInstances = new UITextInstance[statsNames.Length];

		float remainingArmor = 0;
		// A KillsProp of 0.75 with a bonus of 1000 pays 750.
		int tmp = (int)(mission.KillsProp * enemiesKilledBonus);
		totalScoreEarned += tmp;
		statsNames[0] += "  " + mission.KillsBalance;
		statsScores[0] = "$" + tmp.ToString("N2");
		/// Hidden parameter for sending analytics, just for convenience
		currentMission.enemiesDestroyed = (int)(mission.KillsProp * 100);


		totalScoreEarned += scores.TotalMissionScore;
		statsScores[1] = "$" + scores.TotalMissionScore.ToString("N2");

		// A best multiplier of 4 with a killstreak bonus of 50 pays 200.
		tmp = scores.MaxMultiplier;
		statsNames[2] += "  " + tmp;
		statsScores[2] = "$" + (killstreakBonus * tmp).ToString("N2");
		totalScoreEarned += killstreakBonus * tmp;
		currentMission.killstreak = scores.MaxMultiplier;

		remainingArmor = AirplaneMotion.Instance.LifePercent;
		float norm = AirplaneMotion.Instance.LifeNormalized;
		// With a bonus of 500, half armor pays 250; full armor pays 500, and the next line doubles
		// that to 1000.
		tmp = (int)(norm * remainingArmorBonus);
		if (norm == 1) tmp += tmp;	/// Bonus for no damage taken
		statsNames[3] += "  " + (int) remainingArmor + "%";
		statsScores[3] = "$" + tmp.ToString("N2");
		totalScoreEarned += tmp;
		currentMission.remainingArmour = (int)remainingArmor;
		
		statsScores[4] = "$" + mission.reward.ToString("N2");
		totalScoreEarned += mission.reward;
		
		// The last row is the sum of every bonus above, plus the score and the reward.
		statsScores[5] = "$" + totalScoreEarned.ToString("N2");

		// Up to three points come from kills and two from armor, minus one: KillsProp 1 with full
		// armor gives 3+2-1=4, and KillsProp 0.5 with norm 0.6 gives 1+1-1=1.
		tmp = (int)(mission.KillsProp*3) + (int)(norm*2) - 1;
		badgeIndex = tmp < 0 ? 0 : tmp;
	}

}
