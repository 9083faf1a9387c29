/*
 * Planet that also starts playing its "move" animation after the base Start.
 */
using UnityEngine;

public class Dis : Planet {

	new void Start () {
		base.Start();
		GetComponent<Animation>().Play("move");
	}
}
