/*
 * Each time it is enabled, shows the chosen single-player level as "Level N".
 */
using UnityEngine;

namespace RENLEZA.UI.UI
{
	public class UIMenuLevelLabel : MonoBehaviour
	{
		const string 	MULTIPLAYER	= "Duel";
		const string	LEVELTEXT	= "Level ";
		
		public UILabel levelLabel;
		
		void OnEnable()
		{
				levelLabel.text = LEVELTEXT + LevelLoadingController.NextSingleLevel;
		}
	}
}
