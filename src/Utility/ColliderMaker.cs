/*
 * Builds an invisible box collider spanning two child points each time it is enabled, also in the
 * editor. Find can pick the pair of children farthest apart along x or along z. MakeCollider
 * removes the existing child colliders, then places a cube between the two points at height 0.5.
 */
using UnityEngine;

namespace Utility{
	[ExecuteInEditMode]
	public class ColliderMaker : MonoBehaviour
	{
		public Transform one;
		public Transform two;
		public bool autoDetect = true;
		
		void OnEnable()
		{
			if(autoDetect)
				Find();
			MakeCollider();
		}
		
		void MakeCollider()
		{
			if (one && two)
			{
				Collider[] cols = gameObject.GetComponentsInChildren<Collider>();
				foreach (Collider col in cols)
				{
					// Every child collider is removed before a new one is built, and the box from
					// an earlier run goes with its object.
					if (col.name != "Collider")
						DestroyImmediate(col);
					else
						DestroyImmediate(col.gameObject);
				}
				
				Vector3 pos = (two.position + one.position) / 2;
				pos.y = 0.5f;
				Quaternion rot = gameObject.transform.rotation;
				
				Transform col2 = GameObject.CreatePrimitive(PrimitiveType.Cube).transform;
				col2.name = "Collider";
				col2.position =	pos;
				col2.rotation = rot;
				float distance = Vector3.Distance(one.position, two.position);
				// Equal local x means the points line up along z, so the box stretches in depth;
				// for example, points 4 apart give a scale of 5 on that axis and 1 on the others.
				if (one.localPosition.x == two.localPosition.x)
					col2.localScale = new Vector3(1, 1, distance + 1);
				else
					col2.localScale = new Vector3(distance + 1, 1, 1);
				col2.parent = gameObject.transform;
				col2.GetComponent<Renderer>().enabled = false;
			}
		}
		
		void Find()
		{
			Transform[] tforms = gameObject.GetComponentsInChildren<Transform>();
			
			// Index 0 is this object's own transform, so the search starts at the first child and
			// needs at least one child.
			Transform minX = tforms[1];
			Transform maxX = tforms[1];
			Transform minZ = tforms[1];
			Transform maxZ = tforms[1];
			
			for (int i = 1; i < tforms.Length; ++i)
			{
				
				if (tforms[i].position.x < minX.position.x)
					minX = tforms[i];
				
				if (tforms[i].position.x > maxX.position.x)
					maxX = tforms[i];
				
				if (tforms[i].position.z < minZ.position.z)
					minZ = tforms[i];
				
				if (tforms[i].position.z > maxZ.position.z)
					maxZ = tforms[i];
			}
			// The axis with the wider spread wins, and a tie goes to z.
			if (Vector3.Distance(minX.position, maxX.position) > Vector3.Distance(minZ.position, maxZ.position))
			{
				one = minX;
				two = maxX;
			}
			else
			{
				one = minZ;
				two = maxZ;
			}
		}
	}
}
