/*
 * Adds the dynamic-settings time step each frame until lifeTime is reached, then disables or
 * destroys its GameObject.
 */
using UnityEngine;
using RENLEZA;

namespace Utility{
	public class AutoDestruct : MonoBehaviour
	{
		public bool disable = false;
		public float lifeTime;
		float timer = 0;
		RENLEZA.DynamicSettings ds;
		
		void Start()
		{
			ds = DynamicSettings.instance;
		}
		
		void Update()
		{
			if (timer >= lifeTime) {
				// The timer is reset first, so a disabled object starts counting afresh when it is
				// re-enabled.
				timer = 0;
				if (disable)
					gameObject.SetActive (false);
				else
					Destroy (gameObject);
			} else {
				timer += ds.dTime;
			}
		}
	}
}
