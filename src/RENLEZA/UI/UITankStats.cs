/*
 * Shows the TankTypeController's current tank: name, upgrade price, locked state, action button
 * and four stat bars. Any type change or data update refreshes labels and widgets at once and
 * marks the bars dirty; Update then moves each bar a small step per frame until all four reach
 * their targets.
 */
namespace RENLEZA.UI
{
    using UnityEngine;

    public class UITankStats : MonoBehaviour
    {
        public TankTypeController ttc;

        TankType tankType { get { return ttc.tankType; } }
        TankData tankData { get { return ttc.tankData; } }

        public UIProgressBar hp;
        public UIProgressBar speed;
        public UIProgressBar damage;
        public UIProgressBar fireRate;

        public UILabel nameLabel;
        public UILabel priceLabel;

        public GameObject statsWidget;
        public GameObject actionButtonWidget;

        public GameObject lockedWidget;
        public UILabel reqLevelLabel;

        void Awake()
        {
            ttc.OnTankTypeChanged += ttc_OnTankTypeChanged;
            ttc.OnTankDataUpdated += ttc_OnTankDataUpdated;
        }

        void ttc_OnTankDataUpdated()
        {
            UpdateUI();
        }

        void ttc_OnTankTypeChanged()
        {
            UpdateUI();
        }

        bool dirty;
        void Update()
        {
            if (dirty)
                UpdateProgressBars();
        }

        void UpdateUI()
        {
            // The price shown is the upgrade price of the current level's stats entry.
            priceLabel.text = tankData.currentStats.upgradePrice.ToString();
            nameLabel.text = tankData.tankName;

            if (tankData.level == 0)
            {
                statsWidget.SetActive(false);
                actionButtonWidget.SetActive(false);
                lockedWidget.SetActive(true);
                reqLevelLabel.text = tankData.reqLevel.ToString();
            }
            else
            {
                statsWidget.SetActive(true);
                actionButtonWidget.SetActive(true);
                lockedWidget.SetActive(false);
            }

            // A locked tank, or one with nothing left to buy, has no action button.
            if (tankData.level == 0 || tankData.currentStats.upgradePrice == 0)
            {
                actionButtonWidget.SetActive(false);
            }
            else
            {
                actionButtonWidget.SetActive(true);
            }

            dirty = true;
        }

        void UpdateProgressBars()
        {
            TankLevelStats stats = tankData.currentStats;

            // Each bar's target is a tenth of the stat, so a speed of 7 fills 0.7 of the bar.
            bool healthOk = UpdatePBValue(stats.health * 0.1f, hp);
            bool speedOk = UpdatePBValue(stats.speed * 0.1f, speed);
            bool damageOk = UpdatePBValue(stats.damage * 0.1f, damage);
            bool fireRateOk = UpdatePBValue(stats.fireRate * 0.1f, fireRate);

            // dirty stays set until all four bars report that they have reached their targets.
            dirty = !(healthOk && speedOk && damageOk && fireRateOk);

        }

        bool UpdatePBValue(float targetValue, UIProgressBar pb)
        {
            float min = 0f, max = 0f;
            if (pb.value >= targetValue)
            {
                max = pb.value;
                min = targetValue;
            }
            else
            {
                max = targetValue;
                min = pb.value;
            }

            // Steps 0.01 toward the target, clamped between the old value and the target so it
            // cannot pass it. Example: from 0.5 to 0.53 takes three frames; from 0.525 the step to
            // 0.535 clamps to exactly 0.53, so the equality test below succeeds.
            pb.value = Mathf.Clamp(pb.value + 0.01f * Mathf.Sign(targetValue - pb.value), min, max);

            return pb.value == targetValue;
        }

        void OnDestroy()
        {
            ttc.OnTankTypeChanged -= ttc_OnTankTypeChanged;
            ttc.OnTankDataUpdated -= ttc_OnTankDataUpdated;
        }
    }
}
