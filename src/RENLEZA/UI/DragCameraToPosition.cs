/*
 * Scrolls a UIDraggableCamera horizontally toward a target x. StartScroll enables the component,
 * and Update nudges the camera each frame. Once the target has been within reach for dampTime
 * seconds, the component disables itself. SetPosition instead jumps there directly without
 * enabling it.
 */
using UnityEngine;

namespace RENLEZA.UI
{
	public class DragCameraToPosition : MonoBehaviour {

		public float dampTime = 3f;

		private Vector2  targetPosition;
		private UIDraggableCamera draggableCamera;
		private bool dampimg = false;
		private float dampTimer = 0;

		private void Awake () {

			if (draggableCamera == null)
				draggableCamera = GetComponent<UIDraggableCamera> ();

			// The component stays idle until StartScroll enables it.
			this.enabled = false;
		}

		public void StartScroll (Vector3 targetPos) {
			targetPosition = targetPos;
			targetPosition.y = 0;
			dampimg = false;
			this.enabled = true;

		}

		public void SetPosition (Vector3 targetPos) {
			targetPosition = targetPos;
			targetPosition.y = 0;
			draggableCamera.transform.position = new Vector3 (targetPos.x, draggableCamera.transform.position.y, draggableCamera.transform.position.z);
		}

		private void Update () {

			float targetDelta = targetPosition.x - transform.position.x;
			// The step grows with distance but is capped: a 10-unit gap scrolls by 0.025 per
			// frame, the same as a 5-unit gap.
			draggableCamera.Scroll (-0.005f * Mathf.Clamp(targetDelta, -5f, 5f));

			// Once the target lies less than 1 unit away on either side, the countdown to stop begins.
			if (!dampimg && Mathf.Abs(targetDelta) < 1.0f) {
				dampimg = true;
				dampTimer = 0.0f;
			}

			if (dampimg) {
				dampTimer += Time.deltaTime;
				if (dampTimer >= dampTime)
					this.enabled = false;
			}
		}

	}
}
