/*
 * Draws a bottom strip of three immediate-mode GUI buttons (previous, buy, next) and forwards each
 * click to the single registered listener, if one is set. Start turns boxYpos from a screen
 * fraction into pixels and scales the font and padding by screen height. OnGUI then pushes the
 * strip down by the animator's value, so animate and hide slide it in and out. Update must advance
 * the animator every frame for the slide to move.
 */
using UnityEngine;

// butons receiver, which receive all button from demostands
public class ButtonsGui : MonoBehaviour {
	
	public interface ShopGuiListener {		
		void onNextClick ();
		void onPrevClick ();		
		void onBuy ();
	}
	
	public string buyButtonText = "Buy";
	public bool showBuyButton = true;
	
	private ShopGuiListener listener;
	public float boxYpos;	
	
	public GUIStyle buttonStyle;
	public Texture leftArrow;
	public Texture rightArrow;	
	public Texture separateLine;
	float yPosOrg;
	GUIContent leftContent;
	GUIContent rightContent;
	
	private SinMoveAnimator anim = new SinMoveAnimator();
	
	public float fontSizeFactor;
	
	float height;
	float buttonWidth;
	
	public void registerListener (ShopGuiListener listener) {
		this.listener = listener;
	}
	
	void Start () {
		// The strip covers the screen below boxYpos; with a 1080 px screen and boxYpos 0.8 it is
		// 216 px tall and starts at 864. Start must run only once, because the next line
		// overwrites boxYpos with pixels.
		height = Screen.height*(1-boxYpos);
		boxYpos = Screen.height*boxYpos;
		// Prev and next each take a quarter of the width and buy takes the middle half; on a 1920
		// px screen that is 480, 960 and 480 px.
		buttonWidth = Screen.width/4;
		
		leftContent = new GUIContent ("Prev", leftArrow);
		rightContent = new GUIContent ("Next", rightArrow);
		
		// The style's inspector values are multiplied by screen height times fontSizeFactor, so
		// the text keeps its proportion at any resolution.
		buttonStyle.fontSize = (int)(buttonStyle.fontSize*Screen.height*fontSizeFactor);
		buttonStyle.padding.bottom = (int)(buttonStyle.padding.bottom*Screen.height*fontSizeFactor);
		buttonStyle.padding.top = (int)(buttonStyle.padding.top*Screen.height*fontSizeFactor);
		
		yPosOrg = boxYpos;
	}
	
	private Vector2 denormalizeVector(Vector2 v) {
		return new Vector2(v.x*Screen.width, v.y*Screen.height);
	}	
	
	
	
	public void animate (float duration) {
		// If an earlier run left the animator past its start, it is reset to 0 and started with
		// the 0.5 argument; otherwise the default run is started.
		if (anim.currentAnimPos > 0) {
			anim.currentAnimPos = 0;
			anim.startAnimation (duration, 0.5f, null);
		} else {
			anim.startAnimation (duration, null);
		}
	}
	
	public void hide (float duration) {
		anim.currentAnimPos = 1;
		anim.startAnimation (duration, 0, 0.49f, null);
	}
	
	void OnGUI() {
		// At animator value 1 the strip moves down 1.2 strip heights, for example 216 × 1.2 ≈ 259
		// px, which puts it fully below the screen edge.
		boxYpos = yPosOrg + anim.getValue()* height*1.2f;
		
		if (GUI.Button(new Rect(0, boxYpos, buttonWidth, height), leftContent, buttonStyle)) {
			if (listener != null) {
				listener.onPrevClick();
			}			
		}
		// When showBuyButton is false, short-circuiting skips GUI.Button, so the middle button is
		// neither drawn nor clickable.
		if (showBuyButton && GUI.Button(new Rect(buttonWidth, boxYpos, buttonWidth*2, height), buyButtonText, buttonStyle)) {
			if (listener != null) {
				listener.onBuy();
			}
		}
		if (GUI.Button(new Rect(buttonWidth*3, boxYpos, buttonWidth, height), rightContent, buttonStyle)) {
			if (listener != null) {
				listener.onNextClick();
			}
		}
		// The 2 px separators mark the left and right edges of the middle buy area.
		GUI.DrawTexture (new Rect(buttonWidth, boxYpos, 2, height), separateLine);
		GUI.DrawTexture (new Rect(buttonWidth*3, boxYpos, 2, height), separateLine);
	}
	
	void Update () {
		anim.update();
	}
	
}
