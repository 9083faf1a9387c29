/*
 * Draws a bottom bar with a back button on the left, a shop button on the right and a background
 * between them, sliding it down by a SinMoveAnimator value; both buttons forward to
 * LevSelectController.
 */
using UnityEngine;

public class LevSelectFooter:MonoBehaviour {
	public float height;
	public Texture backgroundTexture;
	public float buttonWidth;
	public Texture footerDivTexture;
	
	public GUIStyle buttonStyle;
	public float fontFactor;
	
	private float backWidth;
	
	public Texture backTexture;
	
	private NewDialog dialog;
	
	private GUIContent backContent;
	

	private SinMoveAnimator anim = new SinMoveAnimator();
	
	public LevSelectController ctrl;
	
	
	void Awake() {
		dialog = (NewDialog)FindObjectOfType(typeof(NewDialog));
	}
	
	void Start() {
		backContent = new GUIContent("back",backTexture);
		
		height = Screen.height*height;
		buttonWidth = Screen.width*buttonWidth;
		// Space left between the two buttons; e.g. a width of 800 with buttonWidth 160 leaves 480.
		backWidth = Screen.width-buttonWidth*2;
		
		fontFactor = Screen.height*fontFactor;
		// fontFactor becomes a multiplier scaled by screen height; e.g. height 1000 and 0.002 give
		// 2, turning fontSize 20 into 40, and the int casts truncate fractions.
		buttonStyle.fontSize = (int)(buttonStyle.fontSize * fontFactor);
		buttonStyle.padding.top = (int) (buttonStyle.padding.top * fontFactor);
		buttonStyle.padding.bottom = (int) (buttonStyle.padding.bottom * fontFactor);
	}
	
	void Update() {
		anim.update();
	}
	
	
	void OnGUI () {
		float ydiff = Screen.height - height;
		
		// Value 0 keeps the bar flush with the bottom; value 1 pushes its top 0.2 heights below
		// the screen edge.
		ydiff += height * 1.2f * anim.getValue();
	
		
		// The || short-circuits, so the Android back check is skipped on frames where the button
		// was clicked.
		if (GUI.Button(new Rect(0, ydiff, buttonWidth, height), backContent, buttonStyle) ||
				StartScreenButtons.androidBackPressed(gameObject, dialog)) {
			onBackPressed();
			
		}
		// The background runs from the back button to the right edge, under the shop button, which
		// is drawn afterwards and so stays on top.
		GUI.DrawTexture(new Rect(buttonWidth, ydiff, backWidth + buttonWidth, height), backgroundTexture);
		if (GUI.Button(new Rect(Screen.width - buttonWidth, ydiff, buttonWidth, height), "shop", buttonStyle)) {
			onShopPressed();
		}
		
		GUI.DrawTexture(new Rect(buttonWidth, ydiff, 2, height), footerDivTexture);
	}
	
	
	
	public void onBackPressed() {
		ctrl.onBack();
	}
	
	public void onShopPressed() {
		ctrl.onShop();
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
	
	
	
	
}
