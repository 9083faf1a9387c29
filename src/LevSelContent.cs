/*
 * Draws the grid of level buttons for one group over a background strip, marks levels whose levels
 * entry is false with a lock, and forwards clicks to LevSelectController.onLevelSelect. The grid
 * slides down by up to one screen height with a SinMoveAnimator. hide also schedules deactivation
 * after the given duration, and animate cancels it.
 */
using UnityEngine;

public class LevSelContent : MonoBehaviour
{
	public bool[] levels;

	public GUIStyle levSelButtonStyle;

	public GUIStyle levelsTextStyle;

	public float levelsYpos;

	public float buttonSize;

	public float buttonMarginSize;

	public int levelsInRow;

	public float yStartPos;

	public float fontFactor = 0.003f;

	public Texture backTexture;

	public float lockSize;

	public Texture lockTexture;

	public int curLevGrp;

	public float orgYpos;

	private SinMoveAnimator anim = new SinMoveAnimator();

	private bool waiting;

	private float waitingTime;

	public LevSelectController ctrl;

	private void Start()
	{
		this.buttonSize = Screen.height * this.buttonSize;
		this.buttonMarginSize = Screen.height * this.buttonMarginSize;
		this.yStartPos = Screen.height * this.yStartPos;
		this.lockSize = Screen.height * this.lockSize;
		// fontFactor is replaced by its pixel multiplier and reused for font and padding: the
		// default 0.003 on a 1080-high screen gives 3.24, so a size 10 font becomes 32.
		this.fontFactor = Screen.height * this.fontFactor;
		this.levSelButtonStyle.fontSize = (int)(this.levSelButtonStyle.fontSize * this.fontFactor);
		this.levSelButtonStyle.padding.top = (int)(this.levSelButtonStyle.padding.top * this.fontFactor);
		this.levSelButtonStyle.padding.bottom = (int)(this.levSelButtonStyle.padding.bottom * this.fontFactor);
		this.levelsYpos *= Screen.height;
		this.levelsTextStyle.fontSize = (int)(this.levelsTextStyle.fontSize * this.fontFactor);
		this.orgYpos = this.yStartPos;
	}

	public Vector2 unNormalize(Vector2 v)
	{
		return new Vector2(v.x * Screen.width, v.y * Screen.height);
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
		this.anim.currentAnimPos = 1f;
		this.anim.startAnimation(duration, 0f, 0.49f, null);
		this.waitingTime = Time.time + duration;
		this.waiting = true;
	}

	private void OnGUI()
	{
		this.yStartPos = this.orgYpos + Screen.height * this.anim.getValue();
		// rowStartX centres the row; with 5 per row halfRow is 2, and the third button's centre
		// lands exactly on Screen.width / 2, while an even count centres the middle gap.
		int halfRow = this.levelsInRow / 2;
		float rowStartX;
		if (this.levelsInRow % 2 == 0)
		{
			// Screen.width / 2 is integer division, so an odd width drops half a pixel.
			rowStartX = Screen.width / 2 - halfRow * (this.buttonSize + this.buttonMarginSize);
		}
		else
		{
			rowStartX = Screen.width / 2 - halfRow * (this.buttonSize + this.buttonMarginSize) - this.buttonMarginSize / 2f - this.buttonSize / 2f;
		}
		GUI.Label(new Rect(0f, this.yStartPos - this.levelsYpos, Screen.width, this.buttonSize), "levels (" + (this.curLevGrp + 1) + "):", this.levelsTextStyle);
		// extraRows counts rows after the first: 12 levels at 5 per row give 2 (three rows), while
		// 10 give 2 minus 1 for the exact fit; levelsInRow must be non-zero.
		int extraRows = this.levels.Length / this.levelsInRow;
		if (extraRows > 0 && this.levels.Length % this.levelsInRow == 0)
		{
			extraRows--;
		}
		// The background covers every row plus one margin, half above the first row and half below
		// the last.
		float height = this.buttonSize + extraRows * (this.buttonSize + this.buttonMarginSize) + this.buttonMarginSize;
		GUI.DrawTexture(new Rect(0f, this.yStartPos, Screen.width, height), this.backTexture);
		for (int i = 0; i < this.levels.Length; i++)
		{
			int row = i / this.levelsInRow;
			int column = i % this.levelsInRow;
			float buttonY = this.yStartPos + this.buttonMarginSize / 2f + row * (this.buttonSize + this.buttonMarginSize);
			float buttonX = rowStartX + this.buttonMarginSize / 2f + column * (this.buttonSize + this.buttonMarginSize);
			if (GUI.Button(new Rect(buttonX, buttonY, this.buttonSize, this.buttonSize), (i + 1).ToString(), this.levSelButtonStyle))
			{
				this.onLevelSelect(i);
			}
			// Locked levels still get a clickable button; the controller rejects them.
			if (!this.levels[i])
			{
				buttonX += this.buttonSize / 2f - this.lockSize / 2f;
				buttonY += this.buttonSize / 2f - this.lockSize / 2f;
				GUI.DrawTexture(new Rect(buttonX, buttonY, this.lockSize, this.lockSize), this.lockTexture);
			}
		}
	}

	public void onLevelSelect(int nb)
	{
		this.ctrl.onLevelSelect(nb);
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
}
