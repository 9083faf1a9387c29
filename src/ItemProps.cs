/*
 * Renders a horizontal belt describing one power: an optional icon on a background, a name, a
 * detail line, a price and a level texture. animate stores every value in the new* fields and
 * starts a SinMoveAnimator with this object as listener. onEvent later copies those values into
 * the fields that OnGUI reads, so the displayed content changes only when that callback fires.
 * Update advances the animator each frame, and OnGUI slides the belt left by the animated amount.
 * upgradable, forceIcon and currentPower decide which parts of the belt are drawn.
 */
using UnityEngine;

public class ItemProps : MonoBehaviour, SinMoveAnimator.AnimatorListener
{
	private enum State
	{
		HIDING,
		HIDED,
		SHOWING,
		SHOWN
	}

	public Vector2 beltPos;

	public Vector2 beltDims;

	public Texture beltTexture;

	public GUIStyle propNameStyle;

	public GUIStyle propDetailsStyle;

	public Vector2 iconBackgroundDims;

	public float iconLeftMargin;

	public Texture iconBackgroundTexture;

	public string powerNameText;

	public string powerDetailText;

	public int currentPower;

	public bool upgradable = true;

	public string currentPrice;

	public float powerNameYpos;

	public float powerDetailYpos;

	public float priceYpos;

	public float descrLeftMargins;

	public float icoBckSize;

	public Vector2 upgradePos;

	public Vector2 upgradeDim;

	private Vector2 beltPosOrg;

	public float iconSize;

	public float fontFactor;

	public Texture[] currentPowerLevels;

	private SinMoveAnimator anim = new SinMoveAnimator();

	private string newName;

	private string newPowDet;

	private int newCurPow;

	private bool newUpgble;

	private Texture newIcon;

	private float newPrice;

	private Texture currentIcon;

	private bool newForceIcon;

	private bool forceIcon;

	private Vector2 relativeSize(Vector2 source)
	{
		return new Vector2(Screen.width * source.x, Screen.height * source.y);
	}

	private void Start()
	{
		this.beltPos = this.relativeSize(this.beltPos);
		this.beltDims = this.relativeSize(this.beltDims);
		this.iconBackgroundDims = this.relativeSize(this.iconBackgroundDims);
		// Scalar margins and sizes are converted in place, horizontal ones by width and vertical
		// ones by height, so Start must run only once.
		this.iconLeftMargin = Screen.width * this.iconLeftMargin;
		this.descrLeftMargins = Screen.width * this.descrLeftMargins;
		this.icoBckSize = Screen.height * this.icoBckSize;
		this.iconSize = Screen.height * this.iconSize;
		this.powerNameYpos = Screen.height * this.powerNameYpos;
		this.powerDetailYpos = Screen.height * this.powerDetailYpos;
		this.priceYpos = Screen.height * this.priceYpos;
		this.upgradePos = this.relativeSize(this.upgradePos);
		this.upgradeDim = this.relativeSize(this.upgradeDim);
		// Fonts here scale with screen width: size 30 and fontFactor 0.0005 on a 1920-wide screen
		// give 28.8, truncated to 28.
		this.propNameStyle.fontSize = (int)(Screen.width * this.fontFactor * this.propNameStyle.fontSize);
		this.propDetailsStyle.fontSize = (int)(Screen.width * this.fontFactor * this.propDetailsStyle.fontSize);
		this.beltPosOrg = this.beltPos;
	}

	public void hide(float duration)
	{
		// Ignored when currentAnimPos is above 0.9, so repeated hide calls do not restart the
		// slide-out.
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

	public void animate(float time, string powName, string powDet, int curPow, bool upgble, float price, Texture icon, bool forceIcon)
	{
		this.newName = powName;
		this.newPowDet = powDet;
		this.newCurPow = curPow;
		this.newUpgble = upgble;
		this.newPrice = price;
		this.newIcon = icon;
		this.newForceIcon = forceIcon;
		// A running animation is reset to 0 and restarted through the overload taking 0.5; a
		// resting one uses the plain overload.
		if (this.anim.currentAnimPos > 0f)
		{
			this.anim.currentAnimPos = 0f;
			this.anim.startAnimation(time, 0.5f, this);
		}
		else
		{
			this.anim.startAnimation(time, this);
		}
	}

	private void OnGUI()
	{
		// The belt slides left by up to 1.2 belt widths as getValue() rises to 1.
		this.beltPos = new Vector2(this.beltPosOrg.x - this.beltDims.x * 1.2f * this.anim.getValue(), this.beltPosOrg.y);
		GUI.DrawTexture(new Rect(this.beltPos.x, this.beltPos.y, this.beltDims.x, this.beltDims.y), this.beltTexture);
		if (this.upgradable || this.forceIcon)
		{
			// The background's vertical offset uses iconBackgroundDims.y, but it is drawn as an
			// icoBckSize square.
			GUI.DrawTexture(new Rect(this.beltPos.x + this.iconLeftMargin, this.beltPos.y + this.beltDims.y / 2f - this.iconBackgroundDims.y / 2f, this.icoBckSize, this.icoBckSize), this.iconBackgroundTexture);
		}
		if (this.upgradable || this.forceIcon)
		{
			// The icon is centred on a point iconBackgroundDims.y / 2 right of the icon margin and
			// on the belt's vertical middle.
			GUI.DrawTexture(new Rect(this.beltPos.x + this.iconLeftMargin + this.iconBackgroundDims.y / 2f - this.iconSize / 2f, this.beltPos.y + this.beltDims.y / 2f - this.iconSize / 2f, this.iconSize, this.iconSize), this.currentIcon);
		}
		float textX = this.beltPos.x + this.descrLeftMargins;
		float beltMiddleY = this.beltPos.y + this.beltDims.y / 2f;
		// Text rows are placed relative to the belt's vertical middle, so a negative *Ypos puts a
		// row above it.
		GUI.Label(new Rect(textX, beltMiddleY + this.powerNameYpos, this.beltDims.x, this.beltDims.y), this.powerNameText, this.propNameStyle);
		if (this.upgradable || this.forceIcon)
		{
			GUI.Label(new Rect(textX, beltMiddleY + this.powerDetailYpos, this.beltDims.x, this.beltDims.y), this.powerDetailText, this.propDetailsStyle);
		}
		// The price row appears only when currentPower is below 4.
		if (this.currentPower < 4)
		{
			GUI.Label(new Rect(textX, beltMiddleY + this.priceYpos, this.beltDims.x, this.beltDims.y), this.currentPrice, this.propDetailsStyle);
		}
		if (this.upgradable)
		{
			// Indexes currentPowerLevels by currentPower, so the array needs at least currentPower
			// + 1 entries whenever upgradable is true.
			GUI.DrawTexture(new Rect(this.beltPos.x + this.upgradePos.x, this.beltPos.y + this.beltDims.y / 2f + this.upgradePos.y, this.upgradeDim.x, this.upgradeDim.y), this.currentPowerLevels[this.currentPower]);
		}
	}

	public void onEvent(string eventName)
	{
		this.powerNameText = this.newName;
		this.powerDetailText = this.newPowDet;
		// Unless the icon is forced, the level is appended: detail "Speed" with level 2 becomes
		// "Speed:2".
		if (!this.newForceIcon)
		{
			this.powerDetailText = this.powerDetailText + ":" + this.newCurPow;
		}
		this.currentPower = this.newCurPow;
		this.upgradable = this.newUpgble;
		this.currentPrice = "Price: " + this.newPrice;
		this.currentIcon = this.newIcon;
		this.forceIcon = this.newForceIcon;
	}

	public void onStart()
	{
	}

	public void onFinish()
	{
	}
}
