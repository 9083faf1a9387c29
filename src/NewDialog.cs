/*
 * Draws a dialog with IMGUI: a header, a text and one or two buttons. The dialog slides in and out
 * horizontally, driven by SinMoveAnimator. showDialog fills the content, activates the object and
 * starts the slide-in. When that slide ends, onFinish can freeze Time.timeScale. A button click,
 * or the Android back button, restores the time scale and starts the slide-out. When the slide-out
 * ends, onFinish deactivates the object and reports the button to the listener. Start turns the
 * normalized layout values into pixels.
 */
using UnityEngine;

public class NewDialog : MonoBehaviour, SinMoveAnimator.AnimatorListener {

	public interface DialogListener {
		void onClosed(int id, int button);
		void onBackPressed(int id);
	}

	public class DialogType {
		public const int INFO = 3;
	}

	public GUIStyle dialogStyle;
	public Vector2 pos;
	public Vector2 dims;
	public string header;
	public string text;
	public float textMargin;
	public GUIStyle textStyle;
	public GUIStyle buttonStyle;
	public float buttonHeight;
	float buttonWidth;
	public string leftButtonText;
	public string rightButtonText;
	bool leftBtnActive;
	public Texture lineTexture;
	
	/// <summary>
	/// Start multiplies this by Screen.height: on an 800 px screen 0.003 becomes 2.4, so a font
	/// size of 20 becomes 48.
	/// </summary>
	public float fontFactor = 0.003f;

	public bool stopTime = true;
	bool wasActivatedBeforeStart = false;
	bool afterStart = false;
	void Start () {
		fontFactor = Screen.height*fontFactor;
		pos = unNormalize(pos);
		dims = unNormalize(dims);
		
		dialogStyle.fontSize = (int)(dialogStyle.fontSize*fontFactor);
		dialogStyle.padding.top = (int)(dialogStyle.padding.top*fontFactor);
		
		textMargin = Screen.width*textMargin;
		textStyle.fontSize = (int)(textStyle.fontSize*fontFactor);
		textStyle.padding.top = (int)(textStyle.padding.top*fontFactor);
		
		buttonHeight = dims.y*buttonHeight;
		buttonWidth = dims.x/2;
		buttonStyle.fontSize = (int)(buttonStyle.fontSize*fontFactor);
		// The first showDialog can activate the object before Start runs. In that case the flag
		// keeps Start from deactivating the dialog that was just shown.
		if(!wasActivatedBeforeStart)
			gameObject.SetActive(false);
		afterStart = true;
	}
	
	Vector2 unNormalize(Vector2 v) {
		return new Vector2(Screen.width*v.x, Screen.height*v.y);
	}
	
	SinMoveAnimator anim=new SinMoveAnimator();
	int id = 0;
	bool showing = false;
	DialogListener listener = null;
	float prevTimeScale = 1;

	public void showDialog(string header, string text, bool leftBtn, string leftButtonText, string rightButtonText, DialogListener listener) {
		showDialog(0, header, text, leftBtn, leftButtonText, rightButtonText, listener);
	}
	public void showDialog(int id, string header, string text, bool leftBtn, string leftButtonText, string rightButtonText, DialogListener listener = null) {
		this.id = id;
		this.header = header;
		// Turns literal backslash-n pairs in the text into real line breaks.
		this.text = text.Replace("\\n", "\n");
		leftBtnActive = leftBtn;
		this.leftButtonText = leftButtonText;
		this.rightButtonText = rightButtonText;
		gameObject.SetActive(true);
		this.listener = listener;
		showing = true;
		animate(1.2f);
		if(!afterStart)
			wasActivatedBeforeStart = true;
	}

	// Update is called once per frame
	void Update () {
		anim.update();
	}
	int buttonClicked = 0;
	void OnGUI () {
		GUI.depth=0;
		// The dialog is centred on pos.x and shifted left by the animator value. With pos.x 400
		// and dims.x 300, a value of 0 puts the left edge at 250, and a value of 1 puts it at 250
		// − 840 = −590, off the screen.
		float xPos = pos.x - dims.x/2 - (pos.x+dims.x)*anim.getValue()*1.2f;
		GUI.Label(new Rect(xPos, pos.y, dims.x, dims.y), header, dialogStyle);
		GUI.Label(new Rect(xPos+textMargin, pos.y+textMargin, dims.x-textMargin*2, dims.y-textMargin*2), text, textStyle);
		float btnPos = pos.y+dims.y-buttonHeight;
		if(leftBtnActive)
			if(GUI.Button(new Rect(xPos, btnPos, buttonWidth, buttonHeight), leftButtonText, buttonStyle)) {
				handleButtonClick(0);
			}
		float btnPos2=0;
		// With two buttons, the right button reports 1. With one button, it sits centred in the
		// dialog and reports 0.
		int btn=1;
		if(leftBtnActive) {
			btnPos2=xPos+buttonWidth;
		} else {
			btnPos2=xPos+buttonWidth/2;
			btn=0;
		}
		if(GUI.Button(new Rect(btnPos2, btnPos, buttonWidth, buttonHeight), rightButtonText, buttonStyle)) {
			handleButtonClick(btn);
		}
		
		if(leftBtnActive)
			GUI.DrawTexture(new Rect(xPos+buttonWidth, btnPos, 2, buttonHeight), lineTexture);

		// The back button reports −1, which broadCastBtn turns into onBackPressed instead of
		// onClosed.
		if(StartScreenButtons.androidBackPressed(gameObject, null)) { // android back button handle
			handleButtonClick(-1);
		}
	}
	void handleButtonClick(int btn) {
		showing=false;
		buttonClicked = btn;
		if(stopTime) {
			// Restores the value saved in onFinish when the dialog finished appearing.
			Time.timeScale = prevTimeScale;
		}
		hide(1);
	}
	
	public void animate(float duration) {

		if(anim.currentAnimPos>0) {
			anim.currentAnimPos = 0;
			anim.startAnimation(duration, 0.5f, this);
		}
		else {
			anim.startAnimation(duration, this);
		}
	}
	
	public void hide(float duration) {
		// Any position above 0.9 counts as already hidden, so a second hide does not restart the
		// slide-out.
		if(anim.currentAnimPos>0.9f) { // hidden
			return;
		}
		anim.currentAnimPos=1;
		anim.startAnimation(duration, 0, 0.49f, this);
	}
	
	public void onEvent(string eventName) {
		
	}
	
	public void onStart() {
		
	}
	
	/// <summary>
	/// The animator calls this when each animation ends. showing tells a finished slide-in apart
	/// from a finished slide-out.
	/// </summary>
	public void onFinish() {
		if(showing && stopTime) {
			prevTimeScale = Time.timeScale;
			Time.timeScale = 0;
		}
		if(!showing) {
			gameObject.SetActive(false);
			broadCastBtn();
		}
	}
	
	void broadCastBtn() {
		if(buttonClicked==-1) {
			if(listener!=null)
				listener.onBackPressed(id);
			return;
		}
		if(listener!=null)
			listener.onClosed(id, buttonClicked);
	}
}
