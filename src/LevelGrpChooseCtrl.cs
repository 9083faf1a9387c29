/*
 * Controls the level-group screen: show works out which of four groups are locked and slides the
 * footer, group selector and logo in; choosing an unlocked group hides them and hands over to
 * LevSelectController.
 */
using UnityEngine;

public class LevelGrpChooseCtrl {
	public LevelGrFooterBar footerBar;
	
	public LevGrSelect levSelect;
	
	
	public LevSelectController levSelCtrl;
	
	public PlayerCardSerializable playerCard;
	
	public int[] levsInGroup;
	
	
	public GameLogo gameLogo;
		
	
	public Loading loading;

        	
	private bool[] levsLocked;
	
	
	
	public int levGrpSelected;	

	public void show() {
		levsLocked = new bool[4];
		for(int i= 0;i < levsLocked.Length;i++) {
			bool locked = false;
			// Groups beyond the player's current group are locked; currentLevGroup 1 gives false,
			// false, true, true.
			if (i > playerCard.currentLevGroup) {
				locked = true;
			}
			levsLocked[i] = locked; 
		}
		
		levSelect.lockedLevels = levsLocked;
	
		
		
		footerBar.gameObject.SetActive(true);
		
		footerBar.animate(1f);
		levSelect.animate(1f);
		gameLogo.animate(1.5f);
	
	}
	
	public void hide() {
		
		footerBar.hide(1f);
		levSelect.hide(1f);
		gameLogo.hide(1.5f);
	}
	
	
	public void onLevelGrSelected(int levGrpNb) {
		// levsLocked exists only after show has run, and selecting a locked group does nothing.
		if (levsLocked[levGrpNb]) {
			return;
		}
		
		levGrpSelected = levGrpNb;
		
		hide();
		levSelCtrl.levelGroupChoosen = levGrpNb;
		levSelCtrl.prepareLevelsForGroup(levGrpNb, levsInGroup[levGrpNb], playerCard.maxLevInGroup);
		levSelCtrl.show();
		
		
	}
	
	
	
	public void onBackButtonPressed() {
		loading.startLoading(LoadingStates.SIMPLE_MENU, false);
	}
	
}
