/*
 * Player gunner that fires where PlayerControls reports a shot. Firing is limited by shotDelay
 * between shots and by a cooldown: each shot adds cooldownInc, Update drains it over time, and
 * going past cooldownTime blocks firing until the value reaches zero.
 */
using UnityEngine;

namespace RENLEZA.Game.Attack {
    public class AttackerPlayer : Attacker {

        public float cooldownTime;
        public float cooldownInc;
        float cooldownTimer;
        bool cooldown;

        protected override void Awake() {
            base.Awake();
        }

        protected override void Start() {
            base.Start();
            SetPlayerControls();
        }

        protected override void Update() {
            base.Update();

            tankTower.UpdateTowerRotation();

            if (shotTimer < shotDelay) {
                shotTimer += ds.dTime;
            }

            if (cooldownTimer > 0) {
                cooldownTimer -= ds.dTime;
            } else if (cooldownTimer <= 0) {
                cooldown = false;
            }
        }

        /// <summary>
        /// Assumes PlayerControls.Instance exists when Start runs.
        /// </summary>
        private void SetPlayerControls() {
            PlayerControls.Instance.OnPlayerShot += PlayerControls_OnPlayerShot;
        }

        void PlayerControls_OnPlayerShot(Vector3 shotPos) {
            Shoot(shotPos);
        }

        /// <summary>
        /// Example with cooldownInc 1 and cooldownTime 2.5: three quick shots raise cooldownTimer
        /// to about 3, which sets cooldown, and firing stays blocked until Update drains the timer
        /// to 0. The lock check runs on every request, including one that did not fire.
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
