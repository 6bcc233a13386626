/*
 * Abstract base for clickable UI. On Awake it adds its own Action to the click list of a
 * UIEventTrigger found on this object or on a child.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLEZA.UI
{
	public abstract class Button : MonoBehaviour
	{
		public virtual void Action()
		{

		}
		
		protected virtual void Awake()
		{
			UIEventTrigger trigger = GetComponent<UIEventTrigger>() ?? GetComponentInChildren<UIEventTrigger>();
			EventDelegate action = new EventDelegate(this, "Action");
			
			if (trigger != null)
			{
				List<EventDelegate>	onClick = trigger.onClick;
				
				if (!onClick.Contains(action))
					onClick.Add (action);
			}
		}
	}
}
