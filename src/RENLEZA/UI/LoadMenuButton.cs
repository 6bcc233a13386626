/*
 * After the click animation, loads the menu through LevelLoadingController.
 */
using UnityEngine;

namespace RENLEZA.UI
{
	public class LoadMenuButton : AnimatedButton
	{
		public override void ActionAfterClick()
		{
			base.ActionAfterClick();
			
			LevelLoadingController.instance.LoadMenu();
		}
	}
}
