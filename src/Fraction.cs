/*
 * Sides an object can belong to, including neutral and the player's own.
 */
using UnityEngine;

public enum Fraction {
	NEUTRAL, OWN, GREEN, BLUE, VIOLET
}
