/*
 * Base for shop GUI parts: pos and dims start as screen fractions and become pixels in Start,
 * while animate and hide restart a public SinMoveAnimator that Update advances.
 */
using UnityEngine;

public class ShopUiCmponentBase: MonoBehaviour {
	public Vector2 pos;
	public Vector2 dims;
	
	public SinMoveAnimator anim = new SinMoveAnimator();
			
	// Use this for initialization
	void Start () {
		pos = unNormalize(pos);
		dims = unNormalize(dims);
	}
	
	// Update is called once per frame
	void Update () {
		anim.update();
	}
	
	public Vector2 unNormalize(Vector2 v) {
		return new Vector2(Screen.width * v.x, Screen.height * v.y);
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
		// Unlike GameLogo's version, this hide always restarts from position 1.
		anim.currentAnimPos = 1;
		anim.startAnimation(duration, 0, 0.49f, null);
	}
	
	
	
}
