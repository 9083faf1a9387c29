/*
 * Displays one tutorial picture at a time with a caption, sliding both in from above. The animator
 * calls onFinish at the end of each slide. When a show ends it saves the time scale and pauses the
 * game, then waits for a press. A press starts the hide, which restores the saved scale. When the
 * hide ends the object deactivates and the caller's listener gets onFinish.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour, SinMoveAnimator.AnimatorListener {

	private float fontFactor = 0.003f;
	
	private SinMoveAnimator anim = new SinMoveAnimator();

	public Vector2 pos;
	public GUIStyle style;
	private Texture toDraw;
	public Texture sampleTexture;
	public Vector2 dims;
	public float moveDown;

	private SinMoveAnimator.AnimatorListener listener;

	private bool hiding;
	private bool showing;
	private bool shown;
	
	private float prevTimeScale;
	
	private void Start() {
		// Starts hidden until show reactivates it; inspector pos, dims and moveDown are screen
		// fractions converted to pixels here.
		gameObject.SetActive( false );
		pos = new Vector2( Screen.width * pos.x, Screen.height * pos.y );
		fontFactor = Screen.height * fontFactor;
		style.fontSize = (int)( style.fontSize * fontFactor );
		style.padding.top = (int)( style.padding.top * fontFactor );
		moveDown = Screen.height * moveDown;
		dims = new Vector2( Screen.width * dims.x, Screen.height * dims.y );
	}

	public void show( Texture picture, SinMoveAnimator.AnimatorListener listener ) {
		this.listener = listener;
		this.toDraw = picture;
		hiding = false;
		gameObject.SetActive( true );
		animate( 1.2f );
		showing = true;
	}

	public void animate( float duration ) {
		if ( anim.currentAnimPos > 0 ) {
			anim.currentAnimPos = 0;
			anim.startAnimation( duration, 0.5f, this );
		}
		else {
			anim.startAnimation( duration, this );
		}
		anim.update();
	}
	
	public void hide( float duration ) {
		if ( anim.currentAnimPos > 0.9f ) {
			return;
		}
		Time.timeScale = prevTimeScale;
		hiding = true;
		anim.currentAnimPos = 1;
		anim.startAnimation( duration, 0, 0.49f, this );
		anim.update();
	}
	
	private void Update() {
		anim.update();
		// Polled in Update, which still runs while timeScale is zero, so a press can dismiss the
		// paused screen.
		if ( shown && Input.GetMouseButton(0) ) {
			hide( 1.2f );
		}
	}

	public void onEvent(string eventName) {}

	private void OnGUI() {
	    GUI.depth = 0;
		
		// Label and picture move together; at value 1 they sit 1.2 screen heights above pos.y.
		float moveY = pos.y - ( anim.getValue() ) * Screen.height * 1.2f;

		GUI.Label(new Rect(0, moveY, Screen.width, Screen.height), "Tutorial\n(tap to continue...)", style);
	    GUI.DrawTexture(new Rect(Screen.width / 2 - dims.x / 2, moveY + moveDown, dims.x, dims.y), toDraw );
	}
	
	public void onStart() {}
	public void onFinish() {
		if ( showing ) {
			showing = false;
			// Saved before pausing so hide can put the previous speed back.
			prevTimeScale = Time.timeScale;
			Time.timeScale = 0;
			shown = true;
		}
		if ( hiding ) {
			hiding = false;
			shown = false;
			gameObject.SetActive( false );
			if ( listener != null ) {
				listener.onFinish();
			}
		}
	}
}
