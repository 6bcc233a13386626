/*
 * Snaps the local positions of this object and its active descendants to a grid of 1/roundValue
 * when enabled, also in edit mode. Afterwards it pins objects named wall big that have a y scale
 * of 1.5, and objects named WallGroup, to fixed heights.
 */
using UnityEngine;

namespace Utility
{
    [ExecuteInEditMode]
    public class Round : MonoBehaviour
    {
        public int roundValue;


        void OnEnable()
        {
            // Zero or a negative value skips rounding, which also avoids dividing by zero in
            // RoundV.
            if (roundValue > 0)
                RoundChildrens();
        }

        void RoundChildrens()
        {

            Transform[] trans = GetComponentsInChildren<Transform>();
            foreach (Transform tr in trans)
            {
                float x = tr.localPosition.x;
                float y = tr.localPosition.y;
                float z = tr.localPosition.z;

                x = RoundV(x);
                y = RoundV(y);
                z = RoundV(z);

                tr.localPosition = new Vector3(x, y, z);

                if (tr.name == "wall big")
                {
                    if (tr.localScale.y == 1.5f)
                        tr.localPosition = new Vector3(x, 0.25f, z);
                }

                if (tr.name == "WallGroup")
                {
                    tr.localPosition = new Vector3(x, 0.5f, z);
                }
            }
        }

        /// <summary>
        /// Rounds half away from zero: with roundValue 4, 1.13 gives 4.52 + 0.5 = 5.02, truncated
        /// to 5, so 1.25; -1.13 gives -1.25.
        /// </summary>
        float RoundV(float value)
        {
            value *= roundValue;
            value += 0.5f * Mathf.Sign(value);
            value = (int)value;
            value /= roundValue;

            return value;
        }

    }

}
