using UnityEngine;

// This frame's touch or click, and the collider under it.
public static class InputGUI {
	
	public static bool inputActivity;
	public static Collider hitCollider;
	
	public static void CheckForInputActivity( Camera camera ) {
		RaycastHit hit;
		inputActivity = Input.GetMouseButtonDown( 0 );
		hitCollider = null;
		if ( inputActivity && Physics.Raycast( camera.ScreenPointToRay( Input.mousePosition ), out hit ) ) {
			hitCollider = hit.collider;
		}
	}
}
