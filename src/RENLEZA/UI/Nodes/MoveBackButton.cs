/*
 * On click, calls MoveBack on the shared Menu instance.
 */
using UnityEngine;

namespace RENLEZA.UI.Nodes
{
	public class MoveBackButton : Button
	{
		public override void Action()
		{
			base.Action();
			Menu.instance.MoveBack();
		}
	}
}
