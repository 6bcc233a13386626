/*
 * Marks an object as something gunners can aim at, with a team and a type. It listens to its
 * required Destroyable. A birth is registered with TargetManager so that providers of other teams
 * start tracking it, and then OnTargetReady fires. A death is reported with the killer id so that
 * those providers drop it.
 */
using UnityEngine;
using RENLEZA.Game.Destroy;

namespace RENLEZA.Game.Attack.Targets {

    [RequireComponent(typeof(Destroyable))]
    [DisallowMultipleComponent]
    public class Target : MonoBehaviour {
        public const string T1TanksLayerName = "Com1_Tanks";
        public const string T2TanksLayerName = "Com2_Tanks";
        public const string T1BulletsLayerName = "Com1_Bullets";
        public const string T2BulletsLayerName = "Com2_Bullets";
        public const int T1TanksLayer = 8;
        public const int T1BulletsLayer = 9;
        public const int T2TanksLayer = 10;
        public const int T2BulletsLayer = 11;

        public Team team;
        public TargetType Type;

        public delegate void targetReady();
        public event targetReady OnTargetReady;

        void Awake() {
            Init();
        }

        /// <summary>
        /// Runs from Awake; each further call subscribes the handlers once more.
        /// </summary>
        public void Init() {
            Destroyable d = GetComponent<Destroyable>();

            if (d) {
                d.OnBorn += Destroyable_OnBorn;
                d.OnDead += Destroyable_OnDead;
            }
        }

        /// <summary>
        /// OnTargetReady fires even when no TargetManager exists, in which case no provider ever
        /// tracks this target.
        /// </summary>
        public void Destroyable_OnBorn() {
            if (TargetManager.instance) {
                TargetManager.instance.RegisterBorn(this);
            }

            if (OnTargetReady != null) OnTargetReady();
        }

        public void Destroyable_OnDead(int killer) {
            if (TargetManager.instance != null) {
                TargetManager.instance.RegisterDead(this, killer);
            }
        }
    } //class
} //namespace
