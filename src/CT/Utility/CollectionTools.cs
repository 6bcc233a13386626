/*
 * Extension helpers for lists and GameObject arrays: an in-place random shuffle, and a bulk
 * active-state toggle that skips null entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CT.Utility
{
	public static class CollectionTools
	{
		public static void Shuffle<T> (this IList<T> list)
		{
			int n = list.Count;
			while (n > 1) {
				n--;
				// k is drawn from 0..n inclusive, so an element may stay where it is.
				int k = UnityEngine.Random.Range (0, n + 1);
				T value = list [k];
				list [k] = list [n];
				list [n] = value;
			}
		}
		
		public static void SetActive (this GameObject[] array, bool active)
		{
			foreach (GameObject g in array) {
				if (g != null && g.activeSelf != active) 
					NGUITools.SetActiveSelf (g, active);
			}
		}
	}
}
