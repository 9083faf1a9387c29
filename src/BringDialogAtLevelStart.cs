/*
 * Shows the current level's title and description from Loading in the NewDialog, with a single
 * "continue" button. This happens on the first Update only, and the shown flag stops it from
 * repeating. Closing the dialog notifies the tutorial listener, if one is set.
 */
using UnityEngine;

public class BringDialogAtLevelStart : MonoBehaviour, NewDialog.DialogListener {

	private Loading loading;

	private NewDialog dialog;
	
	public string welcomeMessage = null;
	public string levelName = null;
	public float cashForWin;
	public string winMessage = null;
	public string looseMessage = null;
	public TutorialListener tutorialListener;

	private bool shown = false;	
	// Use this for initialization
	void Awake () {
		dialog = (NewDialog) FindObjectOfType (typeof (NewDialog));
		loading = (Loading) FindObjectOfType (typeof (Loading));
	}
	
	
	/// <summary>
	/// Pressing back is handled exactly like closing the dialog.
	/// </summary>
	public void onBackPressed(int id) {
		onClosed(0, 0);
	}
	
	public void onClosed (int id, int button) {
		if (tutorialListener != null) {
			tutorialListener.onStartDialogClosed();
		}
	}


	// Update is called once per frame
	void Update () {
		if (shown) {
			return;
		}
		shown = true;
	
		dialog.showDialog(loading.getLevelTitle (Application.loadedLevel), loading.getLevelDescription (Application.loadedLevel), false, string.Empty, "continue", this);
		
	}
}
