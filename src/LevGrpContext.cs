/*
 * Wires the level-group chooser screen at scene start. Awake finds the footer, selector, logo and
 * loading objects, builds a LevelGrpChooseCtrl, links it both ways and seeds per-group level
 * counts in PlayerPrefs. Start runs after every Awake and takes the LevSelectController created by
 * LevSelContext. It then either shows the group chooser or, when a levelFinished key exists, hides
 * itself and opens the level list for the player's current group.
 */
using System;
using UnityEngine;

public class LevGrpContext : MonoBehaviour
{
	private LevelGrFooterBar footerBar;

	private LevGrSelect levGrpSelect;

	public LevelGrpChooseCtrl controller;

	private PlayerCardSerializable pc;

	public int[] levelsInGroups;

	private GameLogo logo;

	private LevSelContext levSelCtx;

	public void setupPlayerCard(PlayerCardSerializable pc)
	{
		this.pc = pc;
		// The controller gets the same card, so both read the same progress.
		this.controller.playerCard = pc;
	}

	private void Awake()
	{
		this.footerBar = (LevelGrFooterBar)UnityEngine.Object.FindObjectOfType(typeof(LevelGrFooterBar));
		this.levGrpSelect = (LevGrSelect)UnityEngine.Object.FindObjectOfType(typeof(LevGrSelect));
		this.logo = (GameLogo)UnityEngine.Object.FindObjectOfType(typeof(GameLogo));
		this.controller = new LevelGrpChooseCtrl();
		this.controller.footerBar = this.footerBar;
		this.controller.levSelect = this.levGrpSelect;
		this.controller.gameLogo = this.logo;
		this.levGrpSelect.ctrl = this.controller;
		this.footerBar.ctrl = this.controller;
		this.levSelCtx = (LevSelContext)UnityEngine.Object.FindObjectOfType(typeof(LevSelContext));
		this.controller.levsInGroup = this.levelsInGroups;
		this.controller.loading = (Loading)UnityEngine.Object.FindObjectOfType(typeof(Loading));
		this.saveLevelsInGroups();
	}

	private void saveLevelsInGroups()
	{
		// Counts are written only when no levelInGroup0 key exists, so later edits to
		// levelsInGroups do not replace stored values.
		if (!PlayerPrefs.HasKey("levelInGroup0"))
		{
			for (int i = 0; i < this.levelsInGroups.Length; i++)
			{
				PlayerPrefs.SetInt("levelInGroup" + i, this.levelsInGroups[i]);
			}
		}
	}

	private void Start()
	{
		this.controller.levSelCtrl = this.levSelCtx.levSelCtrl;
		// A missing levelFinished key reads as -1, which selects the group chooser.
		if (PlayerPrefs.GetInt("levelFinished", -1) < 0)
		{
			this.controller.show();
		}
		else
		{
			gameObject.SetActive(false);
			// Depends on setupPlayerCard having run before Start, or pc is null here.
			int levelGroup = this.pc.currentLevGroup;
			this.controller.levSelCtrl.levelGroupChoosen = levelGroup;
			// The level count comes from levelsInGroups through the controller; the unlocked count
			// comes from the player card.
			this.controller.levSelCtrl.prepareLevelsForGroup(levelGroup, this.controller.levsInGroup[levelGroup], this.pc.maxLevInGroup);
			this.controller.levSelCtrl.show();
		}
	}

	private void Update()
	{
	}
}
