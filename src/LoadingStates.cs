using UnityEngine;

/// <summary>
/// Scene indexes that Loading.startLoading is asked for by name.
/// </summary>
public class LoadingStates {
	public const int SIMPLE_MENU = 0;
}
