/*
 * Plays the shared click sound whenever the trigger fires.
 */
using UnityEngine;

namespace RENLEZA.UI
{
	public sealed class ClickSoundButton : RENLEZA.UI.Button
	{
		public override void Action()
		{
			SoundPlayer.instance.PlayClick();
		}
	}
}
