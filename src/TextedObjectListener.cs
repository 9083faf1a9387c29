using UnityEngine;

/// <summary>
/// Receives changes to an object's floating text.
/// </summary>
public interface TextedObjectListener {

	void onHideText();

	void onTextChange( string text );
	
	void onChangeTextColor( Color color, Material ringMaterial);

}
