/*
 * Each frame, turns this object toward the point under the mouse cursor, taken at the object's own
 * distance from the main camera, and eases the rotation there with Lerp instead of snapping.
 */
using UnityEngine;

public class LookAtCursor : MonoBehaviour {

	public bool getUpFromParent = true;

    /// <summary>
    /// Static, so every instance shares one up vector, and the last Start that reads a parent sets
    /// it for all.
    /// </summary>
    static Vector3 worldUp = new Vector3(0, 0.0f, -1);

    void Start () {
		if(getUpFromParent)
			worldUp = gameObject.transform.parent.up;
    }
   
    void Update () {
        Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

        Vector3 newForwardVect = ray.GetPoint((transform.position - Camera.main.transform.position).magnitude);

        Vector3 direction = newForwardVect - transform.position;

        Quaternion rotation = transform.rotation;
        Quaternion viewRotation = Quaternion.LookRotation(direction, worldUp);
        
		transform.rotation = Quaternion.Lerp (rotation, viewRotation, 4f* Time.deltaTime);
		

    }
}
