/*
 * Shows a top banner with a background texture, a "store" label and the player's cash. initialize
 * converts the screen-fraction sizes and positions to pixels, scales the fonts and caches the
 * cash. OnGUI draws only the cached value, so updateCash must be called again after the card's
 * cash changes. animate and hide slide the banner upward through the animator that Update
 * advances.
 */
using UnityEngine;

public class CashGui : MonoBehaviour {
	
	public PlayerCardSerializable playerCard;
	
	private float currentCash;
	public Texture backText;
	public Vector2 dims;
	
	public GUIStyle storeStyle;
	public GUIStyle cashStyle;
	public Vector2 storePos;
	public Vector2 cashPos;
	
	public float fontFactor;
	
	private SinMoveAnimator anim = new SinMoveAnimator();
	
	
	private Vector2 unNormalizeVector (Vector2 v) {
		return new Vector2(Screen.width*v.x, Screen.height*v.y);
	
	}
	
	public void animate (float duration) {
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
	
	public void initialize () {
		// The conversion happens in place, so a second initialize call would multiply the pixel
		// values by the screen size again.
		dims = unNormalizeVector(dims);
		storePos = unNormalizeVector(storePos);
		cashPos = unNormalizeVector(cashPos);
		
		storeStyle.fontSize = (int)(storeStyle.fontSize*Screen.height*fontFactor);
		cashStyle.fontSize = (int)(cashStyle.fontSize*Screen.height*fontFactor);		
		updateCash ();
	}
	
	public void updateCash() {
		// Copies the value once; later changes to playerCard.cash stay hidden until this runs
		// again.
		currentCash = playerCard.cash;
	}
	
	void Update() {
		anim.update();
	}
	
	void OnGUI() {
		// At animator value 1 the banner rises 1.2 times its height, which is enough to clear the
		// top of the screen.
		float yPos = 0 - anim.getValue()*1.2f*dims.y;
		/* back texture */
		GUI.DrawTexture(new Rect (0, yPos, dims.x, dims.y), backText);
		GUI.Label(new Rect (cashPos.x, yPos+cashPos.y, dims.x, dims.y), "Cash: "+currentCash, cashStyle);
		GUI.Label(new Rect (storePos.x, yPos+storePos.y, dims.x, dims.y), "store", storeStyle);
	}
}
