/*
 * Modal message box run by a small state machine. showText sets the text, activates the object and
 * plays the "come" clip. When that clip ends, the game is frozen with timeScale 0 until the player
 * presses and releases the mouse on the dialog itself. That click restores time, plays "out" and
 * notifies the listener. The listener is told again once the clip finishes and the object is
 * deactivated. Nothing is shown while disabled is true, which is its initial value.
 */
using UnityEngine;

public class DialogController : MonoBehaviour {
	TextMesh tm;
	
	private DialogListener listener;
	
	private DialogState state = DialogState.IDLE;
	private bool mousePressedOnObject;
	
	
	public bool disabled = true;
	
	RaycastHit hit = new RaycastHit();
	
	void Awake() {
		// Splits the one attached clip by frame range into two named clips: the entering and the
		// leaving animation.
		GetComponent<Animation>().AddClip(GetComponent<Animation>().clip, "come", 0, 75);
		GetComponent<Animation>().AddClip(GetComponent<Animation>().clip, "out", 75, 120);
		
		GameObject go = GameObject.Find("dialog-text");
		tm = (TextMesh) go.GetComponent(typeof(TextMesh));
	}
	
	void Start () {
		gameObject.SetActive(false);
	}
	
	public void showText(string text, DialogListener listener) {
		if(disabled) {
			return;
		}
		
		tm.text = text;
		this.listener = listener;
		
		gameObject.SetActive(true);
		
		GetComponent<Animation>().Play("come");
		
		state = DialogState.COMMING;
	}
	// Update is called once per frame
	void Update () {
		if(state == DialogState.IDLE) {
			return;
		}
		if(state == DialogState.COMMING && !GetComponent<Animation>().isPlaying) {
			state = DialogState.WAITING;
			// Time is frozen only after the entry animation has finished playing.
			Time.timeScale = 0;
		}
		if(state == DialogState.OUT && !GetComponent<Animation>().isPlaying) {
			state = DialogState.IDLE;
			
			if(listener != null) {
				listener.onDialogHided();
			}
			
			gameObject.SetActive(false);
		}
		
		if(state == DialogState.WAITING) {
			if(Input.GetMouseButtonDown(0)) {
				Vector3 upos = Input.mousePosition;
				Ray ray = Camera.main.ScreenPointToRay(upos);	
				if(Physics.Raycast(ray, out hit, 1000.0f)) {
					if(hit.transform.gameObject == gameObject) {
						// Both the press and the release must hit this object's collider; a
						// release alone does not close the dialog.
						mousePressedOnObject = true;
					}
				}
			}
			
			if(Input.GetMouseButtonUp(0)) {
				Vector3 upos = Input.mousePosition;
				Ray ray = Camera.main.ScreenPointToRay(upos);
				if(Physics.Raycast(ray, out hit, 1000.0f)) {
					if(hit.transform.gameObject == gameObject && mousePressedOnObject) {
						mousePressedOnObject = false;
						hideDialog();
					}
				}
			}
		}
	}
	
	private void hideDialog() {		
		// Time is restored before "out" plays. onDialogClicked fires at once, while onDialogHided
		// waits until the clip ends.
		Time.timeScale = 1;	
		GetComponent<Animation>().Play("out");		
		state = DialogState.OUT;
		
		if(listener != null) {
			listener.onDialogClicked();
		}
	}
	
	public interface DialogListener {
		void onDialogClicked();
		void onDialogHided();
	}
	
	private enum DialogState {
		IDLE,
		COMMING,
		WAITING,
		OUT
	}
}
