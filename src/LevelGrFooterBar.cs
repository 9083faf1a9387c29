/*
 * Draws a bottom bar with a centered back button between two filler textures and two thin
 * dividers, sliding it down by a SinMoveAnimator value; the button, or the Android back check,
 * calls LevelGrpChooseCtrl.onBackButtonPressed.
 */
using UnityEngine;

public class LevelGrFooterBar : MonoBehaviour {
	public float height;
	public float buttonWidth;
	
	public GUIStyle buttonStyle;
	public Texture footerTexture;
	public Texture buttonIcon;
	public Texture footerDividerTexture;
	
	private GUIContent buttonContent;
	
	
	public float fontFactor;
	
	
	private NewDialog dialog;
	
	
	
	public LevelGrpChooseCtrl ctrl;
	
	
	private SinMoveAnimator anim = new SinMoveAnimator();
	
	void Start () {
		dialog = (NewDialog)FindObjectOfType(typeof(NewDialog));
		
		// height scales with screen height and buttonWidth with screen width, once, so Start must
		// run only once.
		height = Screen.height * height;
		buttonWidth = Screen.width*buttonWidth;
		buttonContent = new GUIContent("back",buttonIcon);
		
		fontFactor = Screen.height*fontFactor;
		buttonStyle.fontSize = (int)(buttonStyle.fontSize * fontFactor);
		buttonStyle.padding.top = (int) (buttonStyle.padding.top * fontFactor);
		buttonStyle.padding.bottom = (int) (buttonStyle.padding.bottom * fontFactor);
	}
	
	void Update () {
		anim.update();
	}
	
	public void animate(float duration) {
		if (anim.currentAnimPos > 0) {
			anim.currentAnimPos = 0;
			anim.startAnimation(duration, 0.5f, null);
		} else {
			anim.startAnimation(duration, null);
		}
		
	
	}
	
	public void hide(float duration) {
		anim.currentAnimPos = 1;
		anim.startAnimation(duration, 0, 0.49f, null);
	}
	
	void OnGUI () {
		float ydiff = Screen.height - height;
		
		// At animator value 1 the bar's top sits 0.2 heights below the bottom of the screen.
		ydiff += height * 1.2f * anim.getValue();
		
		float x = 0;
		// Width of each filler; e.g. width 800 and button 200 give 300, so the fillers cover 0 to
		// 300 and 500 to 800 and the button 300 to 500.
		float w = (Screen.width - buttonWidth) / 2;
		
		GUI.DrawTexture(new Rect(x, ydiff,
				w,height), footerTexture);
		
		if (GUI.Button(new Rect(x + w, ydiff, buttonWidth, height), buttonContent, buttonStyle) ||
				StartScreenButtons.androidBackPressed(
						gameObject, dialog)) {
			onBack();
		}
		
		
		
	
		GUI.DrawTexture(new Rect(x+ w + buttonWidth, ydiff,
				w,height), footerTexture);
		
		// The 2-pixel dividers mark the button's left and right edges and are drawn last, so they
		// lie over the fillers and the button.
		GUI.DrawTexture(new Rect(x + w, ydiff,
				2,height), footerDividerTexture);
		
		
		
		
		GUI.DrawTexture(new Rect(x + w+ buttonWidth, ydiff,
				2,height), footerDividerTexture);
	}
	
	public void onBack() {
		ctrl.onBackButtonPressed();
	}
}
