/*
 * Shows a gold count on a UILabel, either jumping straight to a new value or counting up to it
 * frame by frame. SetNextValue sets the target and, unless the mode is None, enables this
 * component. Update then moves the display toward the target and disables itself once it gets
 * there.
 */
using UnityEngine;

namespace RENLEZA.Game.UI
{
    public class GoldLabelUpdate : MonoBehaviour
    {
        /// <summary>
        /// Float accumulator for the animation; currentValue holds the whole number last written to
        /// the label, which only ever rises.
        /// </summary>
        private float _currentValue;

        private int currentValue;
        private int nextValue;

        public UILabel goldLabel;

        public AnimationMode animationMode;
        public enum AnimationMode
        {
            None,
            Fast,
            Full
        }

        private DynamicSettings ds;

        void Start()
        {
            ds = DynamicSettings.instance;
        }

        public void SetNextValue(int newNextValue)
        {
            nextValue = newNextValue;

            if (animationMode == AnimationMode.None)
            {
                currentValue = nextValue;
                goldLabel.text = currentValue.ToString();
            }
            else
            {
                enabled = true;
            }
        }

        void Update()
        {
            if (_currentValue < nextValue)
            {
                if (animationMode == AnimationMode.Full)
                {
                    // Full mode closes a share of the remaining gap each frame plus 0.05: a gap of
                    // 100 with ds.dTime 0.02 gives a step of 2.05, so counting slows near the
                    // target.
                    _currentValue += 0.05f + ((nextValue - _currentValue) * ds.dTime);
                }
                else
                {
                    _currentValue += 1f;
                }

                if (_currentValue > nextValue)
                {
                    _currentValue = nextValue;
                }

                int rounded = Mathf.RoundToInt(_currentValue);

                if (rounded > currentValue)
                {
                    currentValue = rounded;
                    goldLabel.text = currentValue.ToString();
                }
            }
            else
            {
                enabled = false;
            }
        }
    }
}
