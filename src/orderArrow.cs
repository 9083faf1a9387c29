/*
 * Checks and a completion callback for giving orders from sources to a target.
 */
using UnityEngine;

using System.Collections;

public interface orderArrow
{
	bool	checkIfCanBeOrdered();
	bool	canBeOrderTarget();
	bool 	canBeAddedToOrder();
	void orderCompleted( ArrayList soruces, GameObject target );
}
