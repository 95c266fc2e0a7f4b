/*
 * Plays the closing cutscene. Begin marks the game finished, lays out one text row per tag and
 * starts the Displaying coroutine. That coroutine shows each texture for its waiting time, types
 * each message one character at a time and then waits for a tap. Start must run before Begin,
 * because it fills the localized messages that Displaying types. After the tap, Update hides
 * everything and calls back the callback given to Begin.
 */
using UnityEngine;
using System.Collections;

public class EndingSequence : MonoBehaviour {
	private static EndingSequence instance;
	public Texture[] textures;
	public string[] tags;
	private string[] messages;
	public float[] waitingTime;
	public float typingInterval;
	public float betweenMessagesInterval;
	public AudioSource audioSrc;

	public Camera cam;
	public GameObject panel;
	public MeshRenderer panelRenderer;

	public Rect textAreaProp;
	private UITextInstance centerText;
	private UITextInstance[] texts;
	private UITextInstance touchText;
	private UIVerticalLayout uiLayout;

	public delegate void Callback();
	private Callback callback;

	private bool waitingConfirm;
	public static EndingSequence Instance { get { return instance; } }

	/// <summary>
	/// A second copy destroys its own GameObject and leaves the static instance to the first.
	/// </summary>
	void Awake() {
		if (instance != null) {
			Destroy(gameObject);
			return;
		}

		instance = this;
	}

	// Use this for initialization
	void Start () {
		// The messages are localized from the current mission and have one entry per tag, matching
		// the text rows Begin creates.
		messages = new string[tags.Length];
		for( int i=0; i<tags.Length; i++ ) {
			messages[i] = MissionManager.Instance.currentMission.GetLocalizedMsg( tags[i] ); 
		}
	}

	void Update() {
		if( !waitingConfirm ) 
			return;

		if (Input.GetMouseButtonDown(0)) {
			if (callback != null) {
				Disable ();
				callback ();
				// The flag is cleared so that later taps do nothing.
				waitingConfirm = false;
			}
		}
	}

	public void Begin( Callback cb ) {
		Player.Instance.FinishedTheGame = true;
		cam.gameObject.SetActive( true );
		panel.SetActive( true );
		callback = cb;

		// The proportional x and y are kept for positioning, because textAreaProp is converted to
		// pixels on the next line.
		float x = textAreaProp.x, y = textAreaProp.y;
		textAreaProp = RectUtility.PropToRect( textAreaProp );
		UIText endText = new UIText(UIManager.Instance.uiText, "Arimo", "Arimo_0.png");

		endText.alignMode = UITextAlignMode.Left;
		endText.wrapMode = UITextLineWrapMode.MinimumLength;
		endText.lineWrapWidth = textAreaProp.width;

		centerText = endText.addTextInstance(" ", 0, 0, textAreaProp.width * 0.00097f); 
		touchText = endText.addTextInstance(" ", 0, 0, textAreaProp.width * 0.0009f);
		centerText.positionFromTopLeft( y, x );

		// Rows are spaced evenly: with 4 tags they start 0.25 apart from y.
		float pro = 1f/tags.Length;

		texts = new UITextInstance[tags.Length];

		float yTmp = y;
		for( int i=0; i<texts.Length; i++ ) {
			texts[i] = endText.addTextInstance(" ", 0, 0, textAreaProp.height * 0.0018f);
			texts[i].positionFromTopLeft( yTmp, x );
			yTmp += pro;
		}
		StartCoroutine( "Displaying" );	
	}

	IEnumerator Displaying() {
		audioSrc.Play();

		// Each texture stays up for its matching waitingTime entry, so waitingTime needs at least
		// as many entries.
		for( int i=0; i<textures.Length; i++ ) {
			panelRenderer.material.mainTexture = textures[i];
			yield return new WaitForSeconds( waitingTime[i] );
		}
		
		cam.gameObject.SetActive( false );
		panel.SetActive( false );
		for (int i=0; i<messages.Length; i++) {
			string msg = messages[i];
			// A 20-character message with a typingInterval of 0.05 takes 1 s to appear.
			for (int j=0; j<msg.Length; j++) {
				texts[i].text += msg[j];
				yield return new WaitForSeconds(typingInterval);
			}
			centerText.text += "\n\n";
			yield return new WaitForSeconds(betweenMessagesInterval);
		}
		touchText.text = Localization.GlobalStr("ING_TOUCH");
		touchText.positionFromBottomRight(0.01f, 0.15f); 
		// Only now does Update react to a tap.
		waitingConfirm = true;
	}

	public void Disable () {
		cam.gameObject.SetActive( false );
		panel.SetActive( false );
		centerText.hidden = true;
		touchText.hidden = true;
		for( int i=0; i<texts.Length; i++ ) {
			texts[i].hidden = true;
		}
	}
}
