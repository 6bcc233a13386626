/*
 * Networked player gunner with the same shot delay and cooldown rules, which also stamps each
 * fired bullet with its owner's battle id. It subscribes to its own OnShot, so the tower's bullet
 * passes through the base relay and then gets its ownerID from the PlayerHost on this GameObject.
 */
using UnityEngine;

namespace RENLEZA.Game.Attack {
    public class NetAttackerPlayer : Attacker {

        public float cooldownTime;
        public float cooldownInc;
        float cooldownTimer;
        bool cooldown;
        private PlayerHost host;

        protected override void Start () {
            base.Start();
            // A PlayerHost must be present, since every shot reads host.battleID.
            host = GetComponent<PlayerHost>();

            SetPlayerControls();

            OnShot += NetAttackerPlayer_OnShot;
        }

        /// <summary>
        /// The bullet must carry a Bullet component; its ownerID becomes this player's battle id.
        /// </summary>
        void NetAttackerPlayer_OnShot(GameObject bulllet) {
            bulllet.GetComponent<Bullet>().ownerID = host.battleID.id;
        }

        // Update is called once per frame
        protected override void Update() {
            base.Update();

            if (shotTimer < shotDelay) {
                shotTimer += ds.dTime;
            }

            if (cooldownTimer > 0) {
                cooldownTimer -= ds.dTime;
            } else {
                cooldown = false;
            }

            tankTower.UpdateTowerRotation();
        }

        /// <summary>
        /// When no PlayerControls exists it subscribes to nothing, and the tank cannot fire from
        /// local input.
        /// </summary>
        private void SetPlayerControls() {
            if (PlayerControls.Instance) {
                PlayerControls.Instance.OnPlayerShot += PlayerControls_OnPlayerShot;
            }
        }

        void PlayerControls_OnPlayerShot(Vector3 shotPos) {
            Shoot(shotPos);
        }

        /// <summary>
        /// cooldown is set once cooldownTimer exceeds cooldownTime, and Update clears it only after
        /// draining the timer to 0 or below.
        /// </summary>
        private void Shoot(Vector3 shotDirection) {
            if (!cooldown && shotTimer >= shotDelay) {
                Shot(shotDirection);

                shotTimer = 0;
                cooldownTimer += cooldownInc;
            }

            if (cooldownTimer > cooldownTime) {
                cooldown = true;
            }
        }

        void OnDestroy() {
            if (PlayerControls.Instance) {
                PlayerControls.Instance.OnPlayerShot -= PlayerControls_OnPlayerShot;
            }
        }
    }//class
} //namespace
