/*
 * Replaces itself with an instance of prefab at the same position, rotation and parent.
 */
using UnityEngine;

namespace Utility{
	public class PrefabLoader : MonoBehaviour
	{
		public Object prefab;
		
		void Awake()
		{
			GameObject go = (GameObject)Instantiate(prefab, transform.position, transform.rotation);
			go.transform.parent = transform.parent;
			Destroy(gameObject);
		}
	}
}
