/*
 * Links a PidKeepPos on the same object to the DemoStand on its parent, which can then switch
 * position holding on or off.
 */
using UnityEngine;

public class PidPositionedStandObjects : MonoBehaviour, DemoStand.DemoStandPidPart {
	
	private PidKeepPos pidScript;
	
	public GameObject getGameObject() {
		return gameObject;
	}
	public void changePositionFix(bool fixPosition) {
		if (fixPosition) {
			pidScript.fixPrevPos();
		} else {
			pidScript.turnOffPid();
		}
	}

	// Use this for initialization
	void Start () {
		// A PidKeepPos on this object and a DemoStand on the parent are both required here.
		pidScript = (PidKeepPos)gameObject.GetComponent(typeof(PidKeepPos));
			
		DemoStand stand = 
			(DemoStand)transform.parent.gameObject.
			GetComponent(typeof(DemoStand));
		
		stand.registerFixingObject(this);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
