/*
 * Wraps Unity gizmo drawing: each helper sets the shared Gizmos.color, which later gizmo calls
 * also use, then draws a wireframe.
 */
using UnityEngine;

public static class GDebug {

	public static void DrawHandlesBounds(Bounds bounds, Color color){
		Gizmos.color = color;
		Gizmos.DrawWireCube(bounds.center, bounds.size);
	}

	/// <summary>
	/// Draws the gizmo point.
	/// </summary>
	public static void DrawGizmoPoint(Vector3 position, float size, Color color){
		Gizmos.color = color;
		Gizmos.DrawWireSphere(position, size);	
	}
	
}
