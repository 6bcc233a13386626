/*
 * AI gunner that every shotDelay seconds rolls a random chance, asks its team's TargetProvider for
 * a target and fires at it with a random spread. The team comes from the required Target
 * component. The provider comes from TargetManager, which throws if no provider serves that team.
 */
using UnityEngine;
using RENLEZA.Game.Attack.Targets;

namespace RENLEZA.Game.Attack {
    [RequireComponent (typeof (Targets.Target))]
    public class AttackerAI : Attacker {

        public Target target;
        public float shotSpread;

        public ChangeTarget ChangeTarget;
        public TargetType[] TypePriority = new TargetType[] { TargetType.Tank, TargetType.Base };

        TargetProvider targetProvider;

        protected override void Start () {
            base.Start();
            
            Team ownerTeam = GetComponent<Target>().team;

            if (TargetManager.instance) {
                targetProvider = TargetManager.instance.GetProvider(ownerTeam);
            }
        }
	
        protected override void Update() {
            base.Update();

            if (shotTimer < shotDelay) {
                shotTimer += ds.dTime;
            } else {
                // Example with shotDelay 2: a shot taken at shotTimer 2.3 resets the timer to 0,
                // dropping the overshoot. A missed roll leaves 1.3, and the line below turns that
                // into -0.7, so the next try waits 2.7 seconds.
                AttemptShot();

                // Keeps a missed chance's one-second penalty.
                shotTimer = Mathf.Min(0, shotTimer - shotDelay);
            }
        }

        /// <summary>
        /// Rolls once per attempt. A roll of 0.1 or less costs a second. A higher roll retargets
        /// and shoots at a visible target; if there is no target, only rolls above 0.7 fire, aimed
        /// near the tank's own position. Offsets are scaled by shotSpread on x and z only, so a
        /// spread of 2 lands within 2 units of the aim point on each axis.
        /// </summary>
        private void AttemptShot() {
            if (shotTimer >= shotDelay) {
                float chance = Random.Range(0, 1f);

                if (chance > 0.1f) {
                    if (targetProvider) {
                        target = targetProvider.GetTarget(this, target);
                    }

                    if (target) {
                        Shot(target.transform.position + new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f)) * shotSpread);
                    } else if (chance > 0.7f) {
                        Shot(transform.position + new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f)) * shotSpread);
                    }
                } else {
                    shotTimer -= 1f;
                }
            }
        }
    } //class
} //namespace
