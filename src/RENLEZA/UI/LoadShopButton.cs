/*
 * After the click animation, loads the shop through LevelLoadingController.
 */
using UnityEngine;

namespace RENLEZA.UI 
{
	public class LoadShopButton : AnimatedButton {
		
		public override void ActionAfterClick() {
			base.ActionAfterClick();
			
			LevelLoadingController.instance.LoadShop ();
		}

	}
}
