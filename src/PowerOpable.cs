using UnityEngine;

/// <summary>
/// An object that a power-up can be chosen for (FightGui.powerOpableChoosed).
/// </summary>
public interface PowerOpable {
}
