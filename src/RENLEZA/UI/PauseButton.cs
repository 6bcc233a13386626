/*
 * Button whose click does nothing beyond the base Awake wiring.
 */
using UnityEngine;

namespace RENLEZA.UI
{
	public class PauseButton : RENLEZA.UI.Button
	{
	}
}
