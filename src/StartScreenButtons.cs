/*
 * Draws the start screen's column of start, credits and exit buttons and tracks whether the game
 * is bought. Inspector sizes are fractions of screen height, converted once in Start. One
 * animator, stepped in Update, slides the column left off screen and back. Credits hides the
 * column and loads a level, and a dialog close slides it back. The license is checked
 * synchronously at start, and if that reports no license, once more through a listener.
 */
using UnityEngine;

public class StartScreenButtons : MonoBehaviour, License.LicenseListener, NewDialog.DialogListener {
	
	public float position ;
	public float height;
	public GUIStyle buttonsStyle;
	public GUIStyle ver;
	public float margis;
	
	/// <summary>
	/// Multiplied by screen height in Start, so on a 1000 px tall screen font sizes are scaled by
	/// 3.
	/// </summary>
	public float fontFactor = 0.003f;
	
	private SinMoveAnimator anim = new SinMoveAnimator();
	
	private NewDialog dialog;
	private License license;
	private Loading loading;
	
	private bool hasLicense;
	private bool hasOnlineCheck;
	
	private void Awake() {
		loading = (Loading) FindObjectOfType(typeof(Loading));
		dialog = (NewDialog) FindObjectOfType(typeof(NewDialog));
		license = (License) FindObjectOfType(typeof(License));
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	private void Start () {
		position *= Screen.height;
		fontFactor *= Screen.height;
		height *= Screen.height;
		margis *= Screen.height;
		buttonsStyle.fontSize = (int)( buttonsStyle.fontSize * fontFactor );
		animate( 1.0f );
		hasLicense = license.licenseCheckSync();
	}
	
	public void animate( float duration ) {
		if ( anim.currentAnimPos > 0 ) {
			anim.startAnimation( duration, 0.51f, null );
			anim.currentAnimPos = 0;
		}
		else {
			anim.startAnimation( duration, null );
		}
	}
	
	public void hide( float duration ) {
		// Skipped when the position is already above 0.9; otherwise the position is forced to 1
		// before the animation starts.
		if ( anim.currentAnimPos > 0.9f ) {
			return;
		}
		anim.currentAnimPos = 1;
		anim.startAnimation( duration, 0, 0.49f, null );
	}
	
	private void OnGUI() {
		// Shifts every button left by up to 1.2 screen widths: at value 1 on an 800 px wide screen
		// they sit at x = -960, fully off screen.
		float movement = -1f * Screen.width * anim.getValue() * 1.2f;
		
		if ( GUI.Button( new Rect( movement, position, Screen.width, height ), "start game" , buttonsStyle ) ) {
			loading.startLoading( 1, false );
		}
		if ( GUI.Button( new Rect( movement, position + height + margis, Screen.width, height ), "credits demo" , buttonsStyle ) ) {
			showingCredits = true;
			hide( 1 );
			loading.startLoading( 50, false );
		}
		
		int exitRow = 2;
		
		// Runs only once, because hasOnlineCheck blocks repeat requests even if the listener never
		// answers.
		if ( !hasLicense && !hasOnlineCheck ) {
			hasOnlineCheck = true;
			license.checkLicense( this );
		}
		
		if ( GUI.Button( new Rect( movement, position + exitRow * height + exitRow * margis, Screen.width, height ), "exit" , buttonsStyle ) || androidBackPressed( this.gameObject, dialog ) ) {
			Application.Quit();
		}
		GUI.Label( new Rect( 0, 0, 100, 100 ), "v:1.07", ver );
	}
	
	public void licenseChecked( bool hasErrors, bool isBought ) {
		hasLicense = isBought;
	}
	
	public void productBuyFinished( bool success, bool isBought ) {
		hasLicense = isBought;
		if ( isBought ) {
			dialog.showDialog( NewDialog.DialogType.INFO, "Thank You For Buying", "Thank you very much for buying the game.\nWe wish you a lot of good fun.", false, string.Empty, "Continue" );
		}
		else {
			dialog.showDialog( NewDialog.DialogType.INFO, "Thank You For Intresting", "Thank you very much for your interest\n in purchasing the game. We hope that the next time you\n decide to buy.", false, string.Empty, "Continue" );
		}
	}

	/// <summary>
	/// Shared by all callers: the back key state may flip at most once per 0.3 s of real time,
	/// which debounces the key.
	/// </summary>
	private static float backStateChangeFreq = 0.3f;
    private static bool backCurrentlyPressed = false;
    private static float lastBackStateChangeTime = 0;
    /// <summary>
    /// Returns true only on the call where a debounced press is accepted, not while the key is
    /// held, and false while the given dialog is active on another object or go is inactive.
    /// </summary>
    public static bool androidBackPressed( GameObject go, NewDialog dialog ) {
        if ( dialog != null && dialog.gameObject != go && dialog.gameObject.active ) {
			return false;
		}
        if ( go.active == false ) {
            return false;
        }
        bool pressing = Input.GetKey( KeyCode.Escape );
        if ( pressing != backCurrentlyPressed && Time.realtimeSinceStartup - lastBackStateChangeTime > backStateChangeFreq ) {
            lastBackStateChangeTime = Time.realtimeSinceStartup;
            backCurrentlyPressed = pressing;
            if ( backCurrentlyPressed ) {
                Debug.Log("back pressed for " + go + "");
            }
            return pressing;
        }
        return false;
    }

	private bool showingCredits;
	
	public void onBackPressed(int id) {
		onClosed( id, 0 );
	}
	/// <summary>
	/// Only a return from credits slides the column back; other dialogs, such as the purchase
	/// thank-you, leave it where it is.
	/// </summary>
	public void onClosed(int id, int button) {
		if ( showingCredits ) {
			showingCredits = false;
			animate( 1 );
			anim.update();
		}
	}

	private void Update() {
		anim.update();
	}
}
