/*
 * Draws a belt of level-group buttons with lock overlays and passes selections of unlocked groups
 * to LevelGrpChooseCtrl. Start converts fractional layout values to pixels. animate and hide drive
 * a SinMoveAnimator that slides the belt horizontally in OnGUI. hide also schedules deactivation
 * of the GameObject one second later, and animate cancels it.
 */
using UnityEngine;

public class LevGrSelect : MonoBehaviour
{
	public Vector2 pos;

	public Vector2 dims;

	public float boxDim;

	public Texture backTexture;

	public Texture[] boxes;

	public float boxmargin;

	public GUIStyle levGtTextStyle;

	public float textPos;

	public float fontFactor;

	public float lockDim;

	public bool[] lockedLevels;

	public Texture lockTexture;

	private Vector2 orgPos;

	private SinMoveAnimator anim = new SinMoveAnimator();

	public LevelGrpChooseCtrl ctrl;

	private bool waiting;

	private float waitTime;

	private void Start()
	{
		this.pos = this.unNormalize(this.pos);
		this.orgPos = this.pos;
		this.lockDim = Screen.height * this.lockDim;
		this.dims = this.unNormalize(this.dims);
		this.boxDim = Screen.height * this.boxDim;
		this.boxmargin = Screen.width * this.boxmargin;
		// Font size follows screen height; textPos becomes an absolute pixel y, not an offset from
		// pos.
		this.levGtTextStyle.fontSize = (int)(Screen.height * this.fontFactor * this.levGtTextStyle.fontSize);
		this.textPos *= Screen.height;
	}

	public Vector2 unNormalize(Vector2 v)
	{
		return new Vector2(Screen.width * v.x, Screen.height * v.y);
	}

	private void Update()
	{
		this.anim.update();
		if (this.waiting && Time.time > this.waitTime)
		{
			this.waiting = false;
			gameObject.SetActive(false);
		}
	}

	private void OnGUI()
	{
		// The belt slides left by up to 1.2 belt widths; only x animates, y stays at pos.y.
		float beltX = this.pos.x - this.dims.x * 1.2f * this.anim.getValue();
		GUI.DrawTexture(new Rect(beltX, this.pos.y, this.dims.x, this.dims.y), this.backTexture);
		GUI.Label(new Rect(beltX, this.textPos, this.dims.x, this.dims.y), "level group:", this.levGtTextStyle);
		// The first box starts two box widths and 1.2 margins left of the belt centre; each
		// following box moves right by one box plus one margin.
		float boxX = beltX + this.dims.x / 2f - this.boxmargin * 1.2f - this.boxDim * 2f;
		float y = this.pos.y + this.dims.y / 2f - this.boxDim / 2f;
		float lockY = this.pos.y + this.dims.y / 2f - this.lockDim / 2f;
		for (int i = 0; i < this.boxes.Length; i++)
		{
			if (GUI.Button(new Rect(boxX, y, this.boxDim, this.boxDim), this.boxes[i], this.levGtTextStyle))
			{
				this.onLevelGroupSelect(i);
			}
			// lockedLevels is indexed in step with boxes, so it needs at least boxes.Length
			// entries; the lock is drawn after the button, on top of it.
			if (this.lockedLevels[i])
			{
				float lockX = boxX + this.boxDim / 2f - this.lockDim / 2f;
				GUI.DrawTexture(new Rect(lockX, lockY, this.lockDim, this.lockDim), this.lockTexture);
			}
			boxX += this.boxmargin + this.boxDim;
		}
	}

	public void onLevelGroupSelect(int number)
	{
		// Locked groups still get clicks from OnGUI, but they are dropped here.
		if (this.lockedLevels[number])
		{
			return;
		}
		this.ctrl.onLevelGrSelected(number);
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
		this.waiting = true;
		// Deactivation waits a fixed one second, whatever duration is passed.
		this.waitTime = Time.time + 1f;
	}
}
