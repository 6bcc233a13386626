/*
 * When enabled, also in the editor, sets the shared material to the to material on every child
 * renderer that uses from.
 */
using UnityEngine;

namespace Utility{
	[ExecuteInEditMode]
	public class Repaint : MonoBehaviour
	{
		public Material from;
		public Material to;
		
		void OnEnable()
		{
			if (from != null && to != null)
			{
				Renderer[] rendererLayers = GetComponentsInChildren<Renderer>();
				
				foreach (Renderer rend in rendererLayers)
				{
					if (rend.sharedMaterial.GetInstanceID() == from.GetInstanceID())
						rend.sharedMaterial = to;
				}
			}
		}
	}
}
