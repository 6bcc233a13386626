/*
 * Fills one result row: passes the stat value and its gold amount to two GoldLabelUpdate counters
 * and shows or hides the star sprite.
 */
using UnityEngine;

namespace RENLEZA.Game.UI
{
    public class Stat : MonoBehaviour 
    {
        public GoldLabelUpdate valueLabelUpdate;
        public GoldLabelUpdate goldLabelUpdate;
        public UISprite Star;

        public void SetStat(bool showStar, int statValue, int goldValue)
        {
            valueLabelUpdate.SetNextValue(statValue);
            goldLabelUpdate.SetNextValue(goldValue);

            Star.gameObject.SetActive(showStar);
        }
    }
}
