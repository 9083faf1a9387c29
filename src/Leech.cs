/*
 * Planet that drains units from hostile non-planet targets through animated line "bridges". Its
 * units set how many bridges it may hold (units / bridgeCost). Every refreshInterval, doAction
 * drops lines to disabled targets and lines above that limit, refills free bridges from the
 * shooting controller's targets, and moves leechPower units from each target to itself. Lines fade
 * in through linesToAppear and fade out through linesToHide, timed per line, and are destroyed
 * once faded out. A change of owner fades out every line. New targets also arrive through
 * cannonableAdded, registered in Awake.
 */
using UnityEngine;
using System.Collections;

public class Leech : Planet, ShootingController.AddingCannonableLinstener {

	public int bridgeCost = 0;
	private int bridges = 0;
	/// <summary>
	/// Maps each line renderer to the target it drains; its count is the number of active bridges.
	/// </summary>
	private System.Collections.Hashtable linesToCannonables = new System.Collections.Hashtable();
	
	public float refreshInterval = 1;
	
	public GameObject leechLineSample;
	
	private float nextActionTime;
	
	public bool isLeach = true;
	
	protected ShootingController shootCtrl;
	
	private System.Collections.ArrayList linesToAppear = new System.Collections.ArrayList();
	private System.Collections.ArrayList linesToHide = new System.Collections.ArrayList();
	
	public float startWidthAnimSpeed = 5;
	public float finishWidthAnimSpeed = 20;
	
	public float maxLineLiveTime = 0.5f;
	
	/// <summary>
	/// Elapsed animation seconds keyed by line renderer; an entry is removed when that line's
	/// animation ends.
	/// </summary>
	private System.Collections.Hashtable lineAnimationLiveTime = new System.Collections.Hashtable(); 
	
	public int leechPower = 4;
	
	public override void Awake() {
		base.Awake();
		shootCtrl = (ShootingController) FindObjectOfType(typeof(ShootingController));
		
		// Registering makes the controller call cannonableAdded when targets are added.
		shootCtrl.addAddingCannonableListener(this);
	}
	
	public override void Update() {
		base.Update();
		if(isLeach) {
			if(Time.time > nextActionTime) {
				nextActionTime = Time.time + refreshInterval;
			
				doAction();
			}
		
			// Lines are repositioned every frame, but units are drained only once per
			// refreshInterval.
			updateLines();
		}
	}
	
	private void updateLines() {
		foreach(System.Collections.DictionaryEntry ee in linesToCannonables) {
			LineRenderer lr = ((LineRenderer)ee.Key);
			Cannonable c = (Cannonable)ee.Value;
			GameObject go = c.getGameObject();
			
			// Lines whose target has no game object are left where they are this frame.
			if(go == null) {
				continue;
			}
			
			lr.SetPosition(0, gameObject.transform.position);
			lr.SetPosition(1, go.transform.position);
		}
		
		System.Collections.ArrayList toRemove = new System.Collections.ArrayList();
		foreach(LineRenderer lr in linesToAppear) {
			// Each call advances the timer by the frame time.
			float curTime = Time.deltaTime;
			if(lineAnimationLiveTime.ContainsKey(lr)) {
				curTime += ((float)lineAnimationLiveTime[lr]);
			} else {
				lineAnimationLiveTime[lr] = curTime;
			}
			// Example: with 0.016 s frames and maxLineLiveTime 0.5, a line grows for about 31
			// frames. Its widths get close to 0.5*5 = 2.5 and 0.5*20 = 10, and then it leaves
			// linesToAppear at that width.
			lineAnimationLiveTime[lr] = curTime;
			
			if(curTime > maxLineLiveTime) {
				toRemove.Add(lr);
			} else {	
				// Both widths grow linearly with elapsed time, the start end more slowly than the
				// target end.
				float startWidth = (curTime) * startWidthAnimSpeed;
				float endWidth = (curTime) * finishWidthAnimSpeed;
				lr.SetWidth(startWidth, endWidth);	
			}
		}
		foreach(LineRenderer lr in toRemove) {
			linesToAppear.Remove(lr);
			lineAnimationLiveTime.Remove(lr);
		}
		toRemove.Clear();
		
		foreach(LineRenderer lr in linesToHide) {
			float curTime = Time.deltaTime;
			if(lineAnimationLiveTime.ContainsKey(lr)) {
				curTime += ((float)lineAnimationLiveTime[lr]);
			} else {
				lineAnimationLiveTime[lr] = curTime;
			}
			lineAnimationLiveTime[lr] = curTime;
			
			
			if(curTime > maxLineLiveTime) {
				toRemove.Add(lr);
			} else {
				// Hiding mirrors appearing: the widths shrink from their full values toward zero
				// over maxLineLiveTime.
				float startWidth = (maxLineLiveTime - curTime) * startWidthAnimSpeed;
				float endWidth = (maxLineLiveTime - curTime) * finishWidthAnimSpeed;
			
				lr.SetWidth(startWidth, endWidth);	
			}
		}
		foreach(LineRenderer lr in toRemove) {
			linesToHide.Remove(lr);
			lineAnimationLiveTime.Remove(lr);
			linesToAppear.Remove(lr);
			// A line that has finished hiding is removed from every collection, including
			// linesToAppear, before its object is destroyed.
			Destroy(lr.gameObject);
		}
	}
	
	public void doAction() {
		//1. Убрать уничтоженные
		//2. проверить на соответствие уровню под
		System.Collections.ArrayList toRemove = new System.Collections.ArrayList();
		// Counts down as lines are marked, so the second loop knows how many remain after the
		// disabled ones are dropped.
		int bridgesCount = linesToCannonables.Count;
		foreach(System.Collections.DictionaryEntry kvp in linesToCannonables) {
			Cannonable cannonable = (Cannonable) kvp.Value;
			
			GameObject go = cannonable.getGameObject();
			LineRenderer lineRenderer = (LineRenderer) kvp.Key;
			if(cannonable.isDisabled()) {
				toRemove.Add(lineRenderer);
				bridgesCount--;
			}
		}
		
		foreach(System.Collections.DictionaryEntry kvp in linesToCannonables) {
			LineRenderer lineRenderer = (LineRenderer) kvp.Key;
			if(toRemove.Contains(lineRenderer)){
				continue;
			} else if(bridgesCount > bridges) {
				toRemove.Add(lineRenderer);
				bridgesCount--;
			} else {
				break;
			}
			
		}
		
		foreach(LineRenderer lineRenderer in toRemove) {
			linesToCannonables.Remove(lineRenderer);
			// Removed lines are not destroyed here; they fade out through linesToHide.
			linesToHide.Add(lineRenderer);
		}
		
		// bridges is recomputed from the current units before draining, and free bridges are
		// refilled from the current targets.
		unitsHasChanged();
		
		leechForces();
	}
	
	private void leechForces() {
		foreach(System.Collections.DictionaryEntry kvp in linesToCannonables) {
			Cannonable cannonable = (Cannonable) kvp.Value;
			cannonable.changeUnits(-leechPower);
			// Each bridge moves leechPower units per action. With 3 bridges and power 4, each
			// target loses 4 and this planet gains 12.
			changeUnits(leechPower);
			
			if(cannonable.getUnits() <= 0) {
				// A drained target is passed to powersUp for destruction; its line stays in the
				// table for now.
				powersUp.destroyShip(cannonable);
			} 
		}
		
		refreshUnits();
	}
	
	
	public void cannonableAdded(Cannonable cannonable) {
			
		// Only non-planet targets of another fraction are leeched, and only while free bridges
		// remain.
		if(cannonable is Planet) {
			return;
		}
		
		if(cannonable.getFraction() == fraction) {
			return;
		}
		
		if(linesToCannonables.Count < bridges) {
			GameObject leech = (GameObject)Instantiate(leechLineSample);
			LineRenderer lr = (LineRenderer) leech.GetComponent(typeof(LineRenderer));
			linesToAppear.Add(lr);
			linesToCannonables.Add(lr, cannonable);
		}
	}
	
	public override string getText() {
			
		if(isLeach) {
			// Shows units and the bridge count instead of the base label.
			return ""+units+ "\n " + bridges;
		} else {
			return base.getText();
		}
	}
	
	public override void shipComes(GameObject ship, Fraction fraction, int unitsNumber) {
		Fraction before = this.fraction;
		base.shipComes(ship, fraction, unitsNumber);
		// A change of owner moves every line to linesToHide and empties the bridge table.
		if(this.fraction != before) {
			foreach(System.Collections.DictionaryEntry pair in linesToCannonables) {
				LineRenderer lr = (LineRenderer) pair.Key;
				linesToHide.Add(lr);
			}
			linesToCannonables.Clear();
		}
		
		unitsHasChanged();
	}
	
	private void unitsHasChanged() {
		if(isLeach) {
			// Integer division: 23 units with bridgeCost 5 allow 4 bridges. bridgeCost must be
			// nonzero. When isLeach is false, bridges keeps its old value.
			bridges = units / bridgeCost;
		}
		
		bool fillLines = false;
		if(bridges > linesToCannonables.Count) {
			fillLines = true;
		}
		
		if(fillLines) {
			System.Collections.Hashtable sht = shootCtrl.cannonableToShootTask;
			System.Collections.ICollection readOnlyShootTasks = sht.Keys;
			
			System.Collections.ICollection leechTargets = linesToCannonables.Values;
			System.Collections.ArrayList list = new System.Collections.ArrayList(leechTargets);
			
			// Candidates are the keys of the shooting controller's cannonableToShootTask table.
			// They are filtered as in cannonableAdded, and targets already being leeched are
			// skipped. The loop stops once all bridges are filled.
			foreach(Cannonable cannonable in readOnlyShootTasks) {
				
				if(linesToCannonables.Count >= bridges) {
					break;
				}
				
				if(cannonable is Planet) {
					continue;
				}
				
				if(cannonable.getFraction() == fraction) {	
					continue;
				}
				
				if(list.Contains(cannonable)) {
					continue;
				}
				
				
				GameObject leech = (GameObject)Instantiate(leechLineSample);
				LineRenderer lr = (LineRenderer) leech.GetComponent(typeof(LineRenderer));
				linesToAppear.Add(lr);
				linesToCannonables.Add(lr, cannonable);
			}
		}
		
		refreshUnits();
	}
	
}
