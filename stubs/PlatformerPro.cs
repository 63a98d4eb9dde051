// Stand-in for Platformer PRO's camera (asset-store package): DoMove moves the camera by the offset, with no smoothing or zones.
using UnityEngine;

namespace PlatformerPro {
	public class SmoothCenteringZoneCamera : MonoBehaviour {
		public void DoMove(Vector2 move) {
			var position = transform.position;
			transform.position = new Vector3(position.x + move.x, position.y + move.y, position.z);
		}
	}
}
