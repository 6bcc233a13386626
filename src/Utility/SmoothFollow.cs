/*
 * Follow camera for a target. Each late update it eases its yaw and height toward the target's and
 * places itself Distance behind the target along that yaw. It can look at the target, and it
 * clamps its x and z to the given bounds.
 */
using UnityEngine;

namespace Utility{
	public class SmoothFollow : MonoBehaviour
	{		
		public Transform Target;		
		public float Distance = 10.0f;		
		public float Height = 5.0f;		
		public float HeightDamping = 2.0f;		
		public float RotationDamping = 3.0f;
		
		public bool smooth = false;
		public float smoothMultiplier;
		
		public bool dontLookAt = false;
		
		Transform tform;
		
		/// <summary>
		/// With every bound at 0 the clamp pins x and z to 0, so these ranges must be set for any
		/// movement.
		/// </summary>
		public float constXMin = 0, constXMax = 0, constZMin = 0, constZMax = 0;
		
		void Start()
		{
			tform = transform;
		}

		void LateUpdate ()
		{
			if (Target == null)
				return;
			
			
			float wantedRotationAngle = Target.eulerAngles.y;			
			float wantedHeight = Target.position.y + Height;
			
			float currentRotationAngle = tform.eulerAngles.y;			
			float currentHeight = tform.position.y;
			
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, RotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, HeightDamping * Time.deltaTime);
			
			Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
			
			Vector3 tPos = tform.position;
			tPos = tPos + (Target.position - tform.position);
			tPos = tPos - currentRotation * Vector3.forward * Distance;
			
			if (smooth)
				tform.position = Vector3.Lerp (tform.position, tPos, Time.deltaTime*smoothMultiplier);
			else
				tform.position = tPos;
			
			// Height is applied after the positional lerp, so it follows HeightDamping alone.
			tform.position += new Vector3(0, currentHeight - tform.position.y, 0);
			
			if (!dontLookAt)
				tform.LookAt (Target);
			
			tform.position = new Vector3(Mathf.Clamp(tform.position.x, constXMin, constXMax), tform.position.y, Mathf.Clamp(tform.position.z, constZMin, constZMax));
		}
	}
}
