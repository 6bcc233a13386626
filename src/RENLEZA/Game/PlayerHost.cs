/*
 * In Awake it publishes the player tank's id as the static BattleID.playerID, which PlayerStats
 * compares with attacker and killer ids. Each frame it catches every DropController within
 * catchDistance on the XZ plane, raising OnCatchGold or OnCatchHealth with the drop's value before
 * calling Catch.
 */
using UnityEngine;

namespace RENLEZA.Game
{
    [System.Serializable]
    public class BattleID
    {
        /// <summary>
        /// The local player's id; AI bullets keep owner 0.
        /// </summary>
        public static int playerID = 1;

        public int id = 1;
    }

    /// <summary>
    /// On the player's tank: picks up drops within catchDistance on the XZ plane.
    /// </summary>
    public class PlayerHost : MonoBehaviour
    {
        public BattleID battleID = new BattleID();
        public float catchDistance = 1f;

        public delegate void catchDrop(int value);
        public event catchDrop OnCatchGold;
        public event catchDrop OnCatchHealth;

        void Awake()
        {
            BattleID.playerID = battleID.id;
        }

        void Update()
        {
            foreach (DropController drop in FindObjectsOfType<DropController>())
            {
                Vector3 d = drop.transform.position - transform.position;
                // Squared distances avoid a square root, and height is ignored. With catchDistance
                // 1, a drop at x 0.6, z 0.8 has a squared sum of exactly 1.0, so it is still
                // caught.
                if (d.x * d.x + d.z * d.z > catchDistance * catchDistance) continue;

                if (drop.dropType == DropController.DropType.Gold)
                {
                    if (OnCatchGold != null) OnCatchGold(drop.value);
                }
                else if (OnCatchHealth != null)
                {
                    OnCatchHealth(drop.value);
                }
                drop.Catch();
            }
        }
    }
}
