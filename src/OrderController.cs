/*
 * Lets the player link objects by dragging. Pressing on an object whose orderArrow allows ordering
 * enters ordering mode, creates the aim marker and draws a line from that object. While the press
 * is held, each new object under the cursor that accepts being added gets its own line. Releasing
 * over a valid target passes the collected objects to the target's orderCompleted; releasing
 * anywhere else cancels. All lines and the aim follow a point at a fixed distance along the cursor
 * ray.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrderController : MonoBehaviour {

	public enum TouchState
	{
		RELEASED,
		PRESSED
	};
	
	public TouchState currentState=TouchState.RELEASED;
	private bool isInOrderingMode=false;
	public GameObject arrowSample;
	private GameObject aim;
	public GameObject aimSample;
	public Vector3 aimRotationSpeed;

	/// <summary>
	/// One field is shared by every raycast in Update, so it always holds the latest hit.
	/// </summary>
	public RaycastHit hit=new RaycastHit();
	
	private ArrayList orderedObjects = new ArrayList();

	public float maxDepthForOrdering = 40;
	public float orderCursorFromScreenDistance = 60;
	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		orderArrow ordered = null;
		GameObject possibleTarget=null;
		
		//handle the situation when player has kept finger pressed from last tap
		if(currentState==TouchState.PRESSED && isInOrderingMode)
		{
			Vector3 position = Input.mousePosition;
	        Ray ray = Camera.main.ScreenPointToRay (position);  
	
	        // The raycast reaches at most maxDepthForOrdering. A hit without orderArrow still sets
	        // possibleTarget but leaves ordered null.
	        if(Physics.Raycast(ray, out hit, maxDepthForOrdering)) {
				possibleTarget = hit.transform.gameObject;
				ordered = (orderArrow)hit.transform.gameObject.GetComponent(typeof(orderArrow));
	    	}
		}
		
		
		//start of buttonpress
		if(Input.GetMouseButtonDown(0))
		{
			if(currentState==TouchState.RELEASED)
			{
				Vector3 position = Input.mousePosition;
		        Ray ray = Camera.main.ScreenPointToRay (position);  
		
		        if(Physics.Raycast(ray, out hit, maxDepthForOrdering)) {
					possibleTarget = hit.transform.gameObject;
					ordered = (orderArrow)hit.transform.gameObject.GetComponent(typeof(orderArrow));
		    	}
			}
			currentState=TouchState.PRESSED;
			if(ordered!=null)
			{
				// Adding the first object here means later frames that hover over it will not give
				// it a second line.
				if(ordered.checkIfCanBeOrdered())
				{
					isInOrderingMode = true;
					createAim();
					orderedObjects.Add(possibleTarget);
					addNewLine(possibleTarget);
					Debug.Log("gone into ordering mode");
				}
			}
		}
		//release
		if(Input.GetMouseButtonUp(0))
		{
			currentState=TouchState.RELEASED;
			if(!isInOrderingMode)
				return;
			// On the release frame, currentState was still PRESSED when the raycast at the top
			// ran, so ordered is the object under the cursor at release.
			if(ordered==null || !ordered.canBeOrderTarget())

			{
				Debug.Log("order cancelled");
				clearOrder();
			}
			else
			{
				// The target may have been collected while hovering, so it is removed here and
				// orderCompleted gets only the source objects.
				orderedObjects.Remove(possibleTarget);
				processOrder(possibleTarget);
				clearOrder();
				Debug.Log("order finished at pointed object");
				
			}
			
			
		}
		//handing touchdown
		if(isInOrderingMode && possibleTarget!=null && !orderedObjects.Contains(possibleTarget) && ordered!=null && ordered.canBeAddedToOrder())
		{
			
			orderedObjects.Add(possibleTarget);
			addNewLine(possibleTarget);
			Debug.Log("object added to order");
		}
		//update lines to fin
		if(isInOrderingMode)
			drawLines();
	}
	
	void OnDestroy()
	{
		foreach(GameObject line in lineGameObjects){
			Destroy(line);
		}
	}
	
	ArrayList lineGameObjects = new ArrayList();
	
	void addNewLine(GameObject source)
	{
		GameObject line = (GameObject)Instantiate(arrowSample);
		LineRenderer liner = (LineRenderer)line.GetComponent(typeof(LineRenderer));
		liner.SetPosition(0, source.transform.position);
		// Parenting the line to its source lets drawLines read the line's start point from the
		// parent each frame.
		line.transform.parent = source.transform;
		lineGameObjects.Add(line);
	}
	
	void drawLines()
	{
		
		Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
		// The cursor point is taken orderCursorFromScreenDistance units along the camera ray. The
		// aim and every line end share this point.
		Vector3 touchPoint = r.GetPoint(orderCursorFromScreenDistance);
		//draw aim
		animateAim(touchPoint);
		
		//lines
		foreach(GameObject line in lineGameObjects)
		{
			line.transform.position = touchPoint;
			LineRenderer liner = (LineRenderer)line.GetComponent(typeof(LineRenderer));
			
			liner.SetPosition(1, touchPoint);
			// The start is read again each frame, so lines follow sources that move.
			liner.SetPosition(0, line.transform.parent.transform.position);
		}
	}
	
	void createAim ()
	{
		aim = (GameObject) Instantiate(aimSample);
		Debug.Log("aim created");
	}
	
	void removeAim ()
	{
		if(aim!=null)
		{
			Destroy(aim);
			aim=null;
		}
	}
	
	
	void animateAim(Vector3 touchPoint)
	{
		if(!isInOrderingMode || aim==null)
			return;
		aim.transform.position=touchPoint;
		// aimRotationSpeed is scaled by deltaTime, so the spin is given in degrees per second.
		aim.transform.Rotate(aimRotationSpeed*Time.deltaTime);
	}
	
	/// <summary>
	/// Resets every part of ordering mode together: the collected objects, the flag, the aim and
	/// the lines.
	/// </summary>
	void clearOrder()
	{
		orderedObjects.Clear();
		isInOrderingMode=false;
		removeAim();
		clearLines();
	}
		
	void clearLines ()
	{
		foreach(GameObject line in lineGameObjects)
		{
			Destroy(line);
		}
		lineGameObjects.Clear();
	}
	
	void processOrder(GameObject target)
	{
		orderArrow ordTArg = (orderArrow)target.GetComponent(typeof(orderArrow));
		// The target's orderArrow receives the list. clearOrder empties that same list right after
		// this call returns.
		ordTArg.orderCompleted (orderedObjects, target);
	}
}
