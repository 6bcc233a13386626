/*
 * After the click animation, posts a level-progress story through FBManager, logging in first if
 * needed and waiting for OnLogined. A successful post grants a gold reward of 50 and hides
 * facebookWidget. Because clicked is never reset, this happens once per component.
 */
using UnityEngine;

namespace RENLEZA.UI
{
	public class FBPostButton : AnimatedButton
	{
		public string link;
		public string name;	
		public string caption;
		public string description;
		public string picPath;
		public string actionName;
		public string actionLink;

		public GameObject facebookWidget;
		
		private bool clicked = false;
		
		public override void ActionAfterClick()
		{ 
			if (!clicked)
			{
				clicked = true;
				base.ActionAfterClick();
				
				if (FBManager.instance.IsAuntificated)
				{
					Post ();
				}
				else
				{
					FBManager.instance.OnLogined += instance_OnLogined;
					FBManager.instance.Login();
				}
			}
		}
		
		private void Post()
		{
			// The name field is overwritten with the current level on every post.
			name = "I Get Level " + LevelLoadingController.CurrentSingleLevel + " in Craft Tank!";
			FBManager.instance.OnPosted += instance_OnPosted;
			FBManager.instance.PostMessage(link, name, caption, description, picPath, actionName, actionLink);
		}
		
		private void instance_OnLogined()
		{
			// Each handler unsubscribes itself so a later event cannot post or reward a second
			// time.
			FBManager.instance.OnLogined -= instance_OnLogined;
			
			if (FBManager.instance.IsAuntificated)
			{
				Post ();
			}
		}
		
		private void instance_OnPosted()
		{
			FBManager.instance.OnPosted -= instance_OnPosted;
			RENLEZA.Game.GoldReward.instance.AddReward(50);
			facebookWidget.SetActive (false);
		}
	}
}
