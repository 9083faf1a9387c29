/*
 * Draws a sliding info panel with a header and a description using immediate-mode GUI. Start
 * converts the inspector's screen fractions to pixels once. animate and hide start a
 * SinMoveAnimator, which Update advances every frame, and OnGUI shifts the panel horizontally by
 * its value. New text waits in nextHeader and nextDescription and is copied to the drawn fields
 * only in onEvent, the listener callback handed to the animator.
 */
using UnityEngine;

public class DescriptionWindow : MonoBehaviour, SinMoveAnimator.AnimatorListener
{
	public Vector2 windowPos;

	public Vector2 windowDims;

	public Vector2 textSize;

	public Vector2 textPos;

	public Vector2 headPos;

	public GUIStyle headStyle;

	public GUIStyle descrStyle;

	public string headText;

	public string descrText;

	public Texture windowBackground;

	public float fontFactor;

	private Vector2 windowPosOrg;

	private string nextHeader;

	private string nextDescription;

	private SinMoveAnimator anim = new SinMoveAnimator();

	/// <summary>
	/// Turns a screen-fraction vector into pixels; e.g. (0.25, 0.1) on a 1920x1080 screen gives
	/// (480, 108).
	/// </summary>
	private Vector2 calcScale(Vector2 v)
	{
		return new Vector2(v.x * Screen.width, v.y * Screen.height);
	}

	private void Start()
	{
		// Fields are overwritten in place, so inspector values must be screen fractions and Start
		// must run only once.
		this.windowPos = this.calcScale(this.windowPos);
		this.windowDims = this.calcScale(this.windowDims);
		this.textSize = this.calcScale(this.textSize);
		this.textPos = this.calcScale(this.textPos);
		this.headPos = this.calcScale(this.headPos);
		// Font size scales with screen height: size 20, fontFactor 0.001 and height 1080 give
		// 21.6, truncated to 21.
		this.headStyle.fontSize = (int)(this.headStyle.fontSize * this.fontFactor * Screen.height);
		this.descrStyle.fontSize = (int)(this.descrStyle.fontSize * Screen.height * this.fontFactor);
		// Kept as the resting position; OnGUI always offsets from this, not from the moving
		// windowPos.
		this.windowPosOrg = this.windowPos;
	}

	public void animate(float duration, string header, string description)
	{
		this.nextHeader = header;
		this.nextDescription = description;
		// An animator with currentAnimPos above 0 is reset and restarted through the overload
		// taking 0.5; one at 0 uses the plain overload.
		if (this.anim.currentAnimPos > 0f)
		{
			this.anim.currentAnimPos = 0f;
			this.anim.startAnimation(duration, 0.5f, this);
		}
		else
		{
			this.anim.startAnimation(duration, this);
		}
	}

	public void hide(float duration)
	{
		// Skipped when currentAnimPos is above 0.9, so a repeated hide does not restart the
		// animation.
		if (this.anim.currentAnimPos <= 0.9f)
		{
			this.anim.currentAnimPos = 1f;
			this.anim.startAnimation(duration, 0f, 0.49f, this);
		}
	}

	private void Update()
	{
		this.anim.update();
	}

	private void OnGUI()
	{
		// With getValue() at 1 the panel sits 1.2 window widths right of its origin, fully past
		// its own width; at 0 it is at the origin.
		this.windowPos = new Vector2(this.windowPosOrg.x + this.anim.getValue() * 1.2f * this.windowDims.x, this.windowPosOrg.y);
		GUI.DrawTexture(new Rect(this.windowPos.x, this.windowPos.y, this.windowDims.x, this.windowDims.y), this.windowBackground);
		GUI.Label(new Rect(this.windowPos.x + this.headPos.x, this.windowPos.y + this.headPos.y, this.windowDims.x, this.windowDims.y), this.headText, this.headStyle);
		GUI.Label(new Rect(this.windowPos.x + this.textPos.x, this.windowPos.y + this.textPos.y, this.textSize.x, this.textSize.y), this.descrText, this.descrStyle);
	}

	public void onEvent(string eventName)
	{
		this.headText = this.nextHeader;
		this.descrText = this.nextDescription;
	}

	public void onStart()
	{
	}

	public void onFinish()
	{
	}
}
