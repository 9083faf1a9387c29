/*
 * Planet subclass that adds no members, so it behaves as the base Planet.
 */
using UnityEngine;

public class Landing : Planet {

}
