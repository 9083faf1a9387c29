/*
 * Builds the LevSelectController for the level-list screen. Awake finds the content, footer,
 * dialog, license, loading and tutorial objects and links each one with the new controller. Start
 * connects it to the group chooser's controller and the shop controller, which their own contexts
 * create in Awake. It then starts a license check and deactivates this object when no level was
 * just finished.
 */
using System;
using UnityEngine;

public class LevSelContext : MonoBehaviour
{
	private LevSelContent levSelContent;

	private LevSelectFooter levSelFooter;

	public LevSelectController levSelCtrl;

	private PlayerCardSerializable pc;

	private Tutorial tutorial;

	public Texture shopTexture;

	private NewDialog dialog;

	private LevGrpContext levGrpCtx;

	/// <summary>
	/// Must be called after Awake, since it uses levGrpCtx found there; it forwards the card to
	/// LevGrpContext and records the current group in the controller.
	/// </summary>
	public void setupPlayerCard(PlayerCardSerializable pc)
	{
		this.pc = pc;
		this.levGrpCtx.setupPlayerCard(pc);
		this.levSelCtrl.setActiveLevels(pc);
	}

	private void Awake()
	{
		License license = (License)UnityEngine.Object.FindObjectOfType(typeof(License));
		this.dialog = (NewDialog)UnityEngine.Object.FindObjectOfType(typeof(NewDialog));
		this.levSelContent = (LevSelContent)UnityEngine.Object.FindObjectOfType(typeof(LevSelContent));
		this.levSelFooter = (LevSelectFooter)UnityEngine.Object.FindObjectOfType(typeof(LevSelectFooter));
		this.levSelCtrl = new LevSelectController();
		this.levSelCtrl.levSelect = this.levSelContent;
		this.levSelCtrl.levSelFooter = this.levSelFooter;
		this.levSelCtrl.dialog = this.dialog;
		this.levSelCtrl.license = license;
		this.levSelContent.ctrl = this.levSelCtrl;
		this.levSelFooter.ctrl = this.levSelCtrl;
		this.levGrpCtx = (LevGrpContext)UnityEngine.Object.FindObjectOfType(typeof(LevGrpContext));
		this.levSelCtrl.loading = (Loading)UnityEngine.Object.FindObjectOfType(typeof(Loading));
		this.tutorial = (Tutorial)UnityEngine.Object.FindObjectOfType(typeof(Tutorial));
		this.levSelCtrl.tutorial = this.tutorial;
		this.levSelCtrl.shopAdvTexture = this.shopTexture;
	}

	private void Start()
	{
		this.levSelCtrl.grpChooseCtrl = this.levGrpCtx.controller;
		Shop2Context shop2Context = (Shop2Context)UnityEngine.Object.FindObjectOfType(typeof(Shop2Context));
		this.levSelCtrl.shopCtrl = shop2Context.shopController;
		// Runs before the deactivation below, so the license check starts even when this screen
		// begins hidden.
		this.levSelCtrl.checkLicense();
		if (PlayerPrefs.GetInt("levelFinished", -1) < 0)
		{
			gameObject.SetActive(false);
		}
	}

	private void Update()
	{
	}
}
