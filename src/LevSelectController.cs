/*
 * Decides which levels of a group are playable from player progress, purchase state and
 * License.freeLevelsUnlocked, and handles level selection, navigation and purchase dialogs.
 * prepareLevelsForGroup must run before show, because it fills the levels array that LevSelContent
 * draws. The group, level count and unlock count it receives are kept, so changeLicenseState can
 * recompute them when a license or purchase result arrives later. Dialogs with id 1 and id 2 send
 * their button presses back through onClosed.
 */
using UnityEngine;

public class LevSelectController : License.LicenseListener, NewDialog.DialogListener
{
	public LevSelContent levSelect;

	public LevSelectFooter levSelFooter;

	public LevelGrpChooseCtrl grpChooseCtrl;

	public ShopController shopCtrl;

	public Loading loading;

	private bool[] levelsEnabled;

	public Tutorial tutorial;

	public License license;

	public Texture shopAdvTexture;

	private int currentLevelGroup;

	private bool bought;

	public NewDialog dialog;

	private int unNb;

	private int fGrp;

	private int lNb;

	public int levelGroupChoosen;

	private bool licenseCheckIsUpToDate;

	private bool afterLicenseCheck;

	private bool shown;

	private bool hasErrors = true;

	public void setActiveLevels(PlayerCard pc)
	{
		this.currentLevelGroup = ((PlayerCardSerializable)pc).currentLevGroup;
	}

	public void checkLicense()
	{
		this.licenseCheckIsUpToDate = false;
		this.license.checkLicense(this);
	}

	/// <summary>
	/// Returns false when bought, for group 0, or for group 1 with nothing unlocked; otherwise it
	/// asks the license about the last unlocked level: group 2 with 3 unlocked checks 2*12 + 3 - 1
	/// = 26.
	/// </summary>
	private bool hasHiddenLevel()
	{
		if (this.bought)
		{
			return false;
		}
		if (this.fGrp <= 0)
		{
			return false;
		}
		if (this.fGrp == 1 && this.unNb == 0)
		{
			return false;
		}
		int num = this.fGrp * 12 + this.unNb - 1;
		return !this.license.freeLevelsUnlocked(num);
	}

	public bool isEnabledToday(int grp, int lev)
	{
		// Group 1, level 5 maps to 12*1 + 5 = 17.
		int num = 12 * grp + lev;
		return this.license.freeLevelsUnlocked(num);
	}

	public void prepareLevelsForGroup(int forGrp, int levNumbers, int unlockedNumber)
	{
		// If the state is stale, a synchronous check runs; bought is only set true here, and
		// afterLicenseCheck is set either way.
		if (!this.licenseCheckIsUpToDate)
		{
			if (this.license.licenseCheckSync())
			{
				this.bought = true;
				this.licenseCheckIsUpToDate = true;
			}
			this.afterLicenseCheck = true;
		}
		this.fGrp = forGrp;
		this.unNb = unlockedNumber;
		this.lNb = levNumbers;
		this.levelsEnabled = new bool[levNumbers];
		for (int i = 0; i < this.levelsEnabled.Length; i++)
		{
			bool flag = false;
			// Example: group 1, 3 unlocked, not bought; levels 0-2 start enabled, level 0 stays
			// on, and levels 1 and 2 stay on only if freeLevelsUnlocked(13) and
			// freeLevelsUnlocked(14) return true.
			if (i < unlockedNumber)
			{
				flag = true;
			}
			this.levelsEnabled[i] = flag;
			// Groups before the player's current group are fully enabled, overriding the unlock
			// count; the daily check below can still turn levels off.
			if (forGrp < this.currentLevelGroup)
			{
				this.levelsEnabled[i] = true;
			}
			// Group 0 is never gated, and in group 1 the first level skips the daily check.
			if (forGrp > 0)
			{
				if (forGrp == 1)
				{
					if (i > 0 && this.levelsEnabled[i])
					{
						if (!this.bought)
						{
							if (this.isEnabledToday(forGrp, i))
							{
								this.levelsEnabled[i] = true;
							}
							else
							{
								this.levelsEnabled[i] = false;
							}
						}
					}
				}
				else if (this.levelsEnabled[i])
				{
					if (!this.bought)
					{
						if (this.isEnabledToday(forGrp, i))
						{
							this.levelsEnabled[i] = true;
						}
						else
						{
							this.levelsEnabled[i] = false;
						}
					}
				}
			}
		}
		this.levSelect.levels = this.levelsEnabled;
		this.levSelect.curLevGrp = this.levelGroupChoosen;
	}

	private void changeLicenseState(bool isBought)
	{
		// Records whether the purchase state really changed, so a visible list is shown again only
		// on a real change.
		bool flag = this.bought != isBought;
		this.afterLicenseCheck = true;
		this.bought = isBought;
		// lNb stays 0 until prepareLevelsForGroup has run with levels, so nothing is recomputed
		// before a group is prepared.
		if (this.lNb > 0)
		{
			this.prepareLevelsForGroup(this.fGrp, this.lNb, this.unNb);
			if (this.shown)
			{
				if (flag)
				{
					this.show();
				}
			}
		}
	}

	public void licenseChecked(bool hasErrors, bool isBought)
	{
		this.hasErrors = hasErrors;
		if (hasErrors)
		{
			// On error the game counts as not bought, and dialog 1 offers a retry, which onClosed
			// handles.
			this.bought = false;
			this.dialog.showDialog(1, "Connection error...", "We need to connect to Google Play services one time.\nPlease check your internet\nconnection.", true, "Cancel", "Try again", this);
		}
		else
		{
			this.changeLicenseState(isBought);
		}
	}

	public void productBuyFinished(bool success, bool isBought)
	{
		if (isBought)
		{
			this.dialog.showDialog(NewDialog.DialogType.INFO, "Thank You For Buying", "Thank you very much for buying the game.\nWe wish you a lot of good fun.", false, string.Empty, "Continue", null);
		}
		else
		{
			this.dialog.showDialog(NewDialog.DialogType.INFO, "Thank You For Intresting", "Thank you very much for your interest\n in purchasing the game. We hope that the next time you\n decide to buy.", false, string.Empty, "Continue", null);
		}
		this.changeLicenseState(isBought);
	}

	public void onLevelSelect(int levelNb)
	{
		// Disabled levels are ignored; levelNb must be within the prepared array.
		if (!this.levelsEnabled[levelNb])
		{
			return;
		}
		// Adds the stored counts of earlier groups: group 2 with 12 and 12 levels before it and
		// level 4 gives 28, which loads 2 + 28 = 30.
		int levelIndex = 0;
		for (int i = 0; i < this.levelGroupChoosen; i++)
		{
			levelIndex += PlayerPrefs.GetInt("levelInGroup" + i);
		}
		levelIndex += levelNb;
		PlayerPrefs.SetInt("levelGroupChoosen", this.levelGroupChoosen);
		PlayerPrefs.SetInt("levelChoosen", levelNb);
		this.loading.startLoading(2 + levelIndex, false);
	}

	public void onBack()
	{
		// Removing levelFinished makes LevGrpContext and LevSelContext start on the group chooser
		// the next time the scene loads.
		PlayerPrefs.DeleteKey("levelFinished");
		this.hide();
		this.grpChooseCtrl.show();
	}

	public void onShop()
	{
		PlayerPrefs.DeleteKey("levelFinished");
		this.hide();
		this.shopCtrl.showShop();
	}

	public void hide()
	{
		this.levSelect.hide(1f);
		this.levSelFooter.hide(1f);
		this.shown = false;
	}

	public void show()
	{
		this.shown = true;
		this.levSelect.gameObject.SetActive(true);
		this.levSelect.animate(1f);
		this.levSelFooter.animate(1f);
		// The locked-levels dialog appears only after a license result, and only when
		// hasHiddenLevel reports the last unlocked level as not yet free.
		if (this.afterLicenseCheck && this.hasHiddenLevel())
		{
			this.dialog.showDialog(2, "Please, come back tomorrow!", "To play locked levels come back\ntomorrow or unlock all level now!\n Ads also will be removed!", true, "cancel", "buy", this);
		}
	}

	public void onBackPressed(int id)
	{
		// A back press counts as button 0, which onClosed ignores for both dialogs.
		this.onClosed(id, 0);
	}

	public void onClosed(int id, int button)
	{
		if (id == 1 && button == 1)
		{
			this.checkLicense();
		}
		if (id == 2 && button == 1)
		{
			this.handleBuy();
		}
	}

	public void handleBuy()
	{
		this.license.buyLicense(this);
	}
}
