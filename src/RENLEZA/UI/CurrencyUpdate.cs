/*
 * Keeps a UILabel showing the Gold.gold balance, refreshing it on start, on every enable and on
 * each OnGoldChanged event. It unsubscribes from that static event when destroyed.
 */
using UnityEngine;
using RENLEZA;

namespace RENLEZA.UI
{
    public class CurrencyUpdate : MonoBehaviour
    {
        public UILabel goldLabel;

        void Start()
        {
            Gold.OnGoldChanged += Gold_OnGoldChanged;
            UpdateValues();
        }

        void Gold_OnGoldChanged(int value)
        {
            UpdateValues();
        }

        void OnEnable()
        {
            UpdateValues();
        }

        void UpdateValues()
        {
            goldLabel.text = Gold.gold.ToString();
        }

        void OnDestroy()
        {
            Gold.OnGoldChanged -= Gold_OnGoldChanged;
        }
    }
}
