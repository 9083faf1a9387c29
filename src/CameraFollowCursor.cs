/*
 * Drags the camera with the mouse and lets it glide on after the button is released. While button
 * 0 is held, speed is set each frame to how far a normalized, mirrored mouse position moved since
 * the last frame. After release, speed decays. Outside cameraBounds, a pull that grows with the
 * distance past the edge is added. The transform then moves by speed scaled by screenMultiplier
 * and frame time.
 */
using UnityEngine;

public class CameraFollowCursor : MonoBehaviour {
	
	private bool buttonDown;
	public Rect cameraBounds;
	// Use this for initialization
	private void Start () {
	}

	
	public float screenMultiplier = 1500;
	public Vector3 velocity = Vector3.zero;
	public float force = 10.0f;
	public float boundsForce = 0.06f;
	public Vector3 speed = Vector3.zero;
	public Vector3 lastReturnedPos = Vector3.zero;

	/// <summary>
	/// Maps the cursor to the range -1..1 on each axis, then negates both, so the camera moves
	/// opposite to the drag. Example: on an 800-wide screen, x = 600 gives 600*2/800 - 1 = 0.5,
	/// which is returned as -0.5.
	/// </summary>
	public Vector3 getMousePos() {
		Vector3 mousePos = Input.mousePosition;
		float returnX = (mousePos.x * 2 / Screen.width) - 1f;
		float returnY = mousePos.y * 2/ Screen.height - 1f;
		returnX = -returnX;
		returnY = -returnY;
		Vector3 returnPos = new Vector3(returnX, returnY, 0);

		return returnPos;
	}

	private void Update() {
		if(Input.GetMouseButtonDown(0)) {
			buttonDown = true;
			// Resetting the reference point on press makes the first drag frame give zero speed,
			// instead of a jump from where the previous drag ended.
			lastReturnedPos = getMousePos();
		}

		if(buttonDown) {
			Vector3 pos = getMousePos();
			speed = pos - lastReturnedPos;
			lastReturnedPos = pos;
		}
		
		
		if(Input.GetMouseButtonUp(0)) {
			buttonDown = false;
		}

		if(!buttonDown && speed.magnitude > 0) {
			// Subtracting normalized*force*deltaTime*magnitude equals speed*(1 - force*deltaTime).
			// With force 10 and deltaTime 0.016, speed keeps 84% of its value each frame.
			speed = speed - speed.normalized * force * Time.deltaTime * speed.magnitude;
		}

		float posX = transform.position.x;
		float posY = transform.position.y;
		
		float xBoundsForce = 0;
		float yBoundsForce = 0;

		//check bounds collisions
		if(posX < cameraBounds.xMin) {
			xBoundsForce = (cameraBounds.xMin - posX) * boundsForce;
		}
		// The maximum edges use >=. The pull is (edge - position)*boundsForce, so it is zero
		// exactly at the edge and grows with the overshoot. For example, 10 units past xMax with
		// boundsForce 0.06 adds -0.6 per second to speed.
		if(posX >= cameraBounds.xMax) {
			xBoundsForce = (cameraBounds.xMax - posX) * boundsForce;
		}
		
		if(posY < cameraBounds.yMin) {
			yBoundsForce = (cameraBounds.yMin - posY) * boundsForce;
		}
		if(posY >= cameraBounds.yMax) {
			yBoundsForce = (cameraBounds.yMax - posY) * boundsForce;
		}
		
		Vector3 bounds = new Vector3(xBoundsForce, yBoundsForce, 0);
		speed += bounds * Time.deltaTime;
		
		transform.Translate(speed * screenMultiplier * Time.deltaTime);
	}
}
