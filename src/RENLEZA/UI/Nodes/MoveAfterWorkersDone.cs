/*
 * Moves the menu to nextNode once the count of worker reports reaches the number of workers, then
 * resets the count. With no workers, it moves as soon as this node becomes active.
 */
using UnityEngine;

namespace RENLEZA.UI.Nodes
{
	public class MoveAfterWorkersDone : NodeEvents
	{
		public MenuNode nextNode;
		
		public NodeEventsWorker[] workers;
		
		private int worksDone;
		
		protected override void Awake ()
		{
			base.Awake ();
			
			if (workers.Length == 0)
				workers = GetComponents<NodeEventsWorker> ();
			
			foreach (NodeEventsWorker worker in workers)
			{
				worker.OnWorkDone  += worker_OnWorkDone;
			}
		}
		
		void worker_OnWorkDone (NodeEventsWorker worker)
		{
			worksDone ++;
			
			if (worksDone >= workers.Length)
			{
				worksDone = 0;
				Menu.instance.MoveTo(nextNode);
			}
		}

		protected override void On_Active ()
		{
			base.On_Active ();

			if (workers.Length == 0)
			{
				Menu.instance.MoveTo(nextNode);
			}
		}
	}
}
