/*
 * Reports its work done as soon as its node becomes active, passing itself to OnWorkDone
 * listeners.
 */
using UnityEngine;

namespace RENLEZA.UI.Nodes
{
	public class NodeEventsWorker : NodeEvents
	{
		public delegate void workDone (NodeEventsWorker worker);
		
		public event workDone OnWorkDone;
		
		protected override void On_Active ()
		{
			base.On_Active ();
			
			if (OnWorkDone != null)
				OnWorkDone(this);
		}
	}
}
