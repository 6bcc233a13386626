/*
 * A button whose action fires a shot through the PlayerControls singleton.
 */
using UnityEngine;
using RENLEZA.Game;

namespace RENLEZA.UI.Game
{
    public class ShotButton : RENLEZA.UI.Button
    {
        public override void Action()
        {
            base.Action();

            PlayerControls.Instance.Shot();
        }
    }
}
