/*
 * In-battle button bar drawn with immediate-mode GUI in the top-right corner: speed toggle,
 * restart, pause, mute and exit, plus a win button in debug builds only. Button sizes are given as
 * screen fractions and turned into pixels once in Start. Restart, pause and exit open a NewDialog
 * with this object as listener and set a flag. onClosed reads those flags to decide whether to
 * load scene 1, reload the level, or just clear the flag. The mute state is kept in PlayerPrefs
 * under "mute".
 */
using UnityEngine;

public class FightGui : MonoBehaviour, NewDialog.DialogListener
{
	public float fontFactor = 0.003f;
	public Vector2 buttonDims;
	public GUIStyle buttonStyle;

	private NewDialog dialog;
	private Loading loading;
	
	public Texture voiceIcon;
	public Texture pauseIcon;
	public Texture exitIcon;
	public Texture restartIcon;
	
	
	private float nextFpsUpdate;
	private float lastFpsUpdate;
	
	PowerUpsForces powerUp;
	
	public Texture fasterIco;
	public Texture slowerIco;
	
	void Awake ()
	{
		dialog = (NewDialog) FindObjectOfType(typeof(NewDialog));
		loading = (Loading) FindObjectOfType(typeof(Loading));
		
		powerUp = (PowerUpsForces)FindObjectOfType(typeof(PowerUpsForces));
	}

	void Start ()
	{	 
		// buttonDims is set in the inspector as fractions of the screen and becomes pixels here.
		// For example, 0.1 on a 1280-wide screen gives 128.
		buttonDims = new Vector2(Screen.width * buttonDims.x, Screen.height * buttonDims.y);
		// fontFactor likewise becomes a scale based on screen height: 0.003 on a 720-high screen
		// gives 2.16. It is applied to the font size and the vertical padding.
		fontFactor = Screen.height * fontFactor;
		
		buttonStyle.fontSize = (int)(buttonStyle.fontSize * fontFactor);
		buttonStyle.padding.top = (int)(buttonStyle.padding.top * fontFactor);
		buttonStyle.padding.bottom = (int)(buttonStyle.padding.bottom * fontFactor);
		
		int muteInInt = PlayerPrefs.GetInt("mute", 0);
		if(muteInInt == 1) {
			mute = true;
			AudioListener.pause = true;
			AudioListener.volume = 0;
		} else {
			mute = false;
		}
		
		currentSpeedIco = fasterIco;
	}

	void Update ()
	{
				
	}
	
	private Texture currentSpeedIco;
	private bool mute;
	private bool closingGame;
	private bool pausing;
	private float prevTimeScale;
	private bool restarting;
	void OnGUI()
	{	
		if (GUI.Button(new Rect (Screen.width - buttonDims.x, buttonDims.y * 2, buttonDims.x, buttonDims.y * 2), currentSpeedIco, buttonStyle)) {
			// The toggle works only at normal or fast speed, so a frozen game (timeScale 0) cannot
			// be sped up. It flips between 1 and 4 and swaps the icon to match.
			if(Time.timeScale >= 0.99f) {	
				if(Time.timeScale > 1) {
					Time.timeScale = 1;
					currentSpeedIco = fasterIco;
				} else {
					Time.timeScale = 4;
					currentSpeedIco = slowerIco;
				}
			}
		}
		
		
		
		// Because && short-circuits, this button is drawn only in debug builds. It reuses the
		// speed icon and calls finishGame(true).
		if (Debug.isDebugBuild && GUI.Button(new Rect (Screen.width - buttonDims.x, buttonDims.y  * 3, buttonDims.x , buttonDims.y * 2), currentSpeedIco, buttonStyle)) {
			powerUp.finishGame(true);
		}
				
		
		
		if (GUI.Button (new Rect (Screen.width - buttonDims.x, 0, buttonDims.x, buttonDims.y), restartIcon, buttonStyle)) {
			// Restart is ignored while time is frozen.
			if(Time.timeScale > 0.01f) {
				restarting = true;
				dialog.showDialog("Restarting", "Are you sure?", true, "cancel", "ok", this);
			}
		}
		
		if (GUI.Button (new Rect (Screen.width - buttonDims.x * 2, 0, buttonDims.x, buttonDims.y), pauseIcon, buttonStyle)) {
			if(!pausing) {
				pausing = true;
				dialog.showDialog("Pausing", "Game is paused.", false, string.Empty, "continue", this);
			}
		}
		
		if (GUI.Button (new Rect (Screen.width - buttonDims.x * 3, 0, buttonDims.x, buttonDims.y), voiceIcon, buttonStyle)) {
			if(mute) {
				PlayerPrefs.SetInt("mute", 0);
				mute = false;
				AudioListener.pause = false;
				AudioListener.volume = 1;
			} else {
				PlayerPrefs.SetInt("mute", 1);
				mute = true;
				AudioListener.pause = true;
				AudioListener.volume = 0;				
			}
		}
			
		// A true result from StartScreenButtons.androidBackPressed opens the same exit
		// confirmation as the exit button.
		if (GUI.Button (new Rect (Screen.width - buttonDims.x * 4, 0, buttonDims.x, buttonDims.y), exitIcon, buttonStyle) || StartScreenButtons.androidBackPressed(gameObject, dialog)) {
			closingGame = true;
			dialog.showDialog("Exit the battle", "Are you sure?", true, "cancel", "ok", this);
		}
	}
	/// <summary>
	/// Treats back as a press of the second button, so a pending exit or restart is confirmed.
	/// </summary>
	public void onBackPressed(int id) {
		onClosed(0, 1);
	}
	
	/// <summary>
	/// Button 0 is the first (cancel) button; any other value confirms. The analytics names
	/// subtract one from the loaded scene index, so scene 3 reports level_exit_2. Exit loads scene
	/// 1; restart reloads the current scene.
	/// </summary>
	public void onClosed (int id, int button) {
		if(closingGame) {
			if(button == 0) {
				closingGame = false;
			} else {			
				PlayerPrefs.SetInt("levelFinished", 0);
				loading.analyticsEvent("level_exit_" + (Application.loadedLevel - 1));
				loading.startLoading(1, false);
			}
		}
		if(restarting) {
			if(button == 0) {
				restarting = false;
			} else {
				loading.analyticsEvent("level_restart_" + (Application.loadedLevel - 1));
				loading.startLoading(Application.loadedLevel, true);
			}
		}	
		// The pausing flag only blocks a second pause dialog, and any button clears it.
		if(pausing) {
			pausing = false;
		}
	}
	int i = 0;
	public void powerOpableChoosed(PowerOpable powerOpable){
		print("click" + i ++);
	}
	
}
