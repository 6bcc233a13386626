/*
 * After the click animation, asks FBManager to log in unless the user is already authenticated.
 */
using UnityEngine;

namespace RENLEZA.UI
{
	public class FBLoginButton : AnimatedButton
	{
		public override void ActionAfterClick()
		{
			base.ActionAfterClick();
			
			if (!FBManager.instance.IsAuntificated)
				FBManager.instance.Login();
		}
	}
}
