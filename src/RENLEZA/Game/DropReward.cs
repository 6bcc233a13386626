/*
 * When the Destroyable on the same object reports death, each configured variant is rolled and the
 * ones that pass are spawned near this object, with the variant's Value handed to the spawned
 * DropController. goldReward is not used here; GoldReward reads it when a kill is credited.
 */
using UnityEngine;
using System;

using RENLEZA.Game.Destroy;

namespace RENLEZA.Game
{
    public class DropReward : MonoBehaviour
    {
        [Serializable]
        public struct DropVariant
        {
            public GameObject Drop;
            public int Value;
            public float Chance;
        }

        public int goldReward;

        public DropVariant[] DropVariants;

        void Awake()
        {
            // Destroyable raises OnDead both when health reaches zero and when the object is
            // destroyed while still alive outside a level load, so either path spawns drops.
            GetComponent<Destroyable>().OnDead += Destroyable_OnDead;
        }

        void Destroyable_OnDead(int attacker)
        {


            Drop();
        }

        void Drop()
        {
            foreach (var dv in DropVariants)
            {
                // Each variant rolls on its own, so several drops can appear at once. Chance is a
                // percentage: Chance 30 passes for rolls from 70 to 100.
                var rndChance = UnityEngine.Random.Range(0f, 100f);

                if (rndChance >= 100f - dv.Chance)
                {
                    // The spawn point is within one unit of this object on x and z, at a fixed
                    // height of 0.5.
                    Vector3 dropPos = new Vector3(transform.position.x + UnityEngine.Random.Range(-1f, 1f),
                                              0.5f,
                                              transform.position.z + UnityEngine.Random.Range(-1f, 1f));

                    // The prefab keeps its own rotation, and it must carry a DropController
                    // because the next line reads that component without a null check.
                    GameObject drop = (GameObject)Instantiate(dv.Drop, dropPos, dv.Drop.transform.rotation);

                    drop.GetComponent<DropController>().value = dv.Value;
                }
            }
        }
    }
}
