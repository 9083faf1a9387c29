/*
 * Runs a display stand that puts an item under its anchor, plays a "come" or "out" clip, waits a
 * fixed 0.9 s and then calls back a listener. Awake splits the stand's one clip into the two named
 * clips and finds the child tagged "anchor". bringItem detaches the previous item, attaches the
 * new one and starts arriving; hideItem releases the registered fixing parts and starts hiding.
 * Update moves the state back to IDLE when the wait ends and turns fixing back on after arrival.
 * The stand is also a listener: onItemOut brings back the item from the last bringItem call.
 */
using UnityEngine;
using System.Collections.Generic;

public class DemoStand : MonoBehaviour , DemoStandListener {
	// interface to the object, which are brought by hand
	public interface DemoStandPidPart {		
		void changePositionFix (bool fixPosition);		
		GameObject getGameObject (); 
	}
	
	enum DemoStandState {
		IDLE,
		HIDING,
		COMMING
	}
	
	public GameObject testGameObject;
	public Vector3 anchorLocalStartPosition;
	public bool isShipStand;
	
	private Transform anchorTransform;
	private DemoStandListener listener;
	private List<DemoStandPidPart> fixingObjects = new List<DemoStandPidPart>();
	private DemoStandListener prevListener;
	private DemoStandState state = DemoStandState.IDLE;
	private bool initialized = false;
	
	private GameObject objectToShow;
	private GameObject prevGameObject;
	private Vector3 toShowCorrection;
	public bool inAnim = false;
	
	public void onItemCome() {
		print ("item comes");
	}
	public void onItemOut() {
		print ("item hides");
		bringItem (this, objectToShow, toShowCorrection);
	}
	
	void Awake () {
		// Frames 0–60 become "come" and frames 60–120 become "out"; Update times both with the
		// fixed 0.9 s wait, not with the clip length.
		GetComponent<Animation>().AddClip (GetComponent<Animation>().clip, "come", 0, 60);
		GetComponent<Animation>().AddClip (GetComponent<Animation>().clip, "out", 60, 120);
		
		GameObject[] anchors = GameObject.FindGameObjectsWithTag("anchor");
		
		foreach (GameObject anch in anchors) {			
			// Only a direct child of this stand counts. With several such anchors the last one
			// found wins; with none, anchorTransform stays null.
			if (anch.transform.parent == transform) {
				anchorTransform = anch.transform;
			}
		}
	}
	
	public void registerFixingObject (DemoStandPidPart obj) {
		fixingObjects.Add (obj);
	}
	
	public void bringItem (DemoStandListener listener, GameObject item, Vector3 posCorrection) {
		// The old item is remembered so swapToNewGameObject can deactivate and detach it.
		prevGameObject = objectToShow;
		objectToShow = item;
		
		this.listener = listener;
		toShowCorrection = posCorrection;
		
		// Reactivation is needed because a finished hide deactivates the stand.
		gameObject.SetActive (true);
		
		swapToNewGameObject (posCorrection);
		zeroAnchorPosition (posCorrection);
		
		startComingAnimation ();
	}
	
	public void hideItem (DemoStandListener listener) {
		this.listener = listener;	
		
		stopPositionFixing ();
		startHidingAnimation ();
	}
	
	float waitTime;
	private void startComingAnimation () {		
		float animLength = 0.9f;
		GetComponent<Animation>().Play ("come");
		// Update compares Time.time against this to end the COMMING state.
		waitTime = Time.time+animLength;
		state = DemoStandState.COMMING;		
	}
	
	private void startHidingAnimation () {
		float animLength = 0.9f;
		GetComponent<Animation>().Play ("out");		
		state = DemoStandState.HIDING;
		waitTime = Time.time+animLength;		
	}
	
	private void stopPositionFixing () {
		foreach (DemoStandPidPart p in fixingObjects) {
			p.changePositionFix(false);	
		}
	}
	
	private void swapToNewGameObject (Vector3 posCorr) {		
		if (prevGameObject != null) {
			prevGameObject.SetActive(false);
			// Unparenting keeps later anchor moves from carrying the hidden item along.
			prevGameObject.transform.parent = null;
		}
		
		objectToShow.SetActive(true);
		objectToShow.transform.parent = anchorTransform;	
		objectToShow.transform.localPosition = Vector3.zero;
		// The correction is applied in the anchor's local space, on top of its origin.
		objectToShow.transform.localPosition += posCorr;
	}
	
	private void zeroAnchorPosition (Vector3 posCorr) {
		// Each new item starts from the same anchor pose, whatever the fixing parts did to the
		// anchor before.
		anchorTransform.localPosition = anchorLocalStartPosition;
		zeroForces();
	}
	
	// when item places on the shop, no any jerk, pull roll should be presented
	private void zeroForces () {		
	}
	
	private void startPositionFixing () {
		foreach (DemoStandPidPart p in fixingObjects) {
			p.changePositionFix(true);
		}
	}
	
	void Update () {
		if (state == DemoStandState.HIDING) {
			inAnim = true;
			// The rest of this Update call still runs after SetActive(false), so the listener is
			// still told in the same frame.
			if (Time.time > waitTime) {				
				gameObject.SetActive(false);
				state = DemoStandState.IDLE;
				inAnim = false;
				if (listener != null) {
					listener.onItemOut ();
				}
			}
		}
		if (state == DemoStandState.COMMING) {
			inAnim = true;
			if (Time.time > waitTime) {				
				inAnim = false;
				state = DemoStandState.IDLE;
				// Fixing is turned back on only once arrival ends, which undoes stopPositionFixing
				// from hideItem.
				startPositionFixing();
				if (listener != null) {
					listener.onItemCome ();
				}
			}
		}
	}
	
	void Start () {
	}
}
