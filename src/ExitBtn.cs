/*
 * Draws a back button and a header strip that fills the rest of the screen width, slides them
 * vertically with a SinMoveAnimator, and forwards clicks to ShopController.onExit. hide starts the
 * slide-out and arms a timer that deactivates the GameObject once its duration has passed. animate
 * clears that flag, so showing again before the timer fires keeps the object active.
 */
using UnityEngine;

public class ExitBtn : MonoBehaviour
{
	public Vector2 pos;
	public Vector2 dims;
	public Texture backBtnTexture;
	public float fontFactor;
	public GUIStyle style;
	private GUIContent content;
	public Texture line;
	public Texture headerText;
	public ShopController controller;
	private SinMoveAnimator anim = new SinMoveAnimator();
	private float posY;
	private bool waiting;
	private float waitingTime;

	private Vector2 unnormalizeVect(Vector2 v)
	{
		return new Vector2(Screen.width * v.x, Screen.height * v.y);
	}

	private void Start()
	{
		this.pos = this.unnormalizeVect(this.pos);
		this.dims = this.unnormalizeVect(this.dims);
		// Padding and font size scale with screen height times fontFactor; values are scaled in
		// place, so Start must run once.
		this.style.padding.top = (int)(this.style.padding.top * this.fontFactor * Screen.height);
		this.style.padding.bottom = (int)(this.style.padding.bottom * this.fontFactor * Screen.height);
		this.style.fontSize = (int)(this.style.fontSize * this.fontFactor * Screen.height);
		this.content = new GUIContent("Back", this.backBtnTexture);
	}

	private void Update()
	{
		this.anim.update();
		if (this.waiting && Time.time > this.waitingTime)
		{
			this.waiting = false;
			gameObject.SetActive(false);
		}
	}

	public void animate(float duration)
	{
		this.waiting = false;
		if (this.anim.currentAnimPos > 0f)
		{
			this.anim.currentAnimPos = 0f;
			this.anim.startAnimation(duration, 0.5f, null);
		}
		else
		{
			this.anim.startAnimation(duration, null);
		}
	}

	public void hide(float duration)
	{
		this.waiting = true;
		this.waitingTime = Time.time + duration;
		this.anim.currentAnimPos = 1f;
		this.anim.startAnimation(duration, 0f, 0.49f, null);
	}

	private void OnGUI()
	{
		// The button moves upward by up to 1.2 button heights as getValue() grows.
		this.posY = this.pos.y - this.anim.getValue() * 1.2f * this.dims.y;
		if (GUI.Button(new Rect(this.pos.x, this.posY, this.dims.x, this.dims.y), this.content, this.style))
		{
			this.controller.onExit();
		}
		// Thin 2-pixel lines mark the left edges of the button and of the header.
		GUI.DrawTexture(new Rect(this.pos.x, this.posY, 2f, this.dims.y), this.line);
		float headerX = this.pos.x + this.dims.x;
		// The header spans from the button's right edge to the screen edge; e.g. pos.x 0 and
		// dims.x 300 on a 1920-wide screen give a 1620-pixel header.
		GUI.DrawTexture(new Rect(headerX, this.posY, Screen.width - headerX, this.dims.y), this.headerText);
		GUI.DrawTexture(new Rect(headerX, this.posY, 2f, this.dims.y), this.line);
	}
}
