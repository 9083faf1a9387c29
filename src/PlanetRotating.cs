using UnityEngine;

public class PlanetRotating : MonoBehaviour
{

    public Vector3 rotationSpeed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Rotation is scaled by fixedDeltaTime while running in Update.
        transform.Rotate(rotationSpeed * Time.fixedDeltaTime);
    }
}
