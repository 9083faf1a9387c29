/*
 * A folowObject subtype that adds nothing beyond an empty constructor.
 */
using UnityEngine;

public class BigShip : folowObject
{
	public BigShip ()
	{
	}
}
