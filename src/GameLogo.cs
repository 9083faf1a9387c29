/*
 * Draws a square logo via OnGUI, offset vertically by a SinMoveAnimator value that Update
 * advances; animate and hide restart the animator, and OnGUI turns its current value into a screen
 * position.
 */
using UnityEngine;

public class GameLogo : MonoBehaviour {

	public Texture logoTexture;
	
	public Vector2 pos;
	
	public float dims;
	
	public float comeOnStart = -1;
	
	private SinMoveAnimator anim = new SinMoveAnimator();
	// Use this for initialization
	void Start () {
		// pos and dims hold screen fractions until Start rescales them to pixels, so Start must
		// run exactly once; dims is a side length relative to screen height.
		pos = unNormalize(pos);
		dims = Screen.height * dims;
	
		if (comeOnStart > 0) {
			animate(1.5f);
		}
	}
	
	Vector2 unNormalize(Vector2 v) {
		return new Vector2(Screen.width * v.x, Screen.height * v.y);
	}
	
	// Update is called once per frame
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
		// Skipped once the position passes 0.9, so a hide that is under way or finished is not
		// restarted.
		if (anim.currentAnimPos > 0.9f) {
			return;
		}
		anim.currentAnimPos = 1;
		anim.startAnimation(duration, 0, 0.49f, null);
	}
	
	void OnGUI () {
		
		// Value 0 centers the logo at pos; value 1 moves the center to -dims, putting the whole
		// square above the top edge.
		float ydiff = pos.y - anim.getValue() * (pos.y + dims);
		
		GUI.DrawTexture(new Rect(pos.x - dims/2, ydiff - dims/2, dims, dims), logoTexture);
	}
}
