/*
 * Scene singleton that relays target births and deaths to its subscribers, the TargetProviders,
 * and hands out the provider for a given team. It keeps no list of targets itself; each provider
 * filters the events by team.
 */
using UnityEngine;

namespace RENLEZA.Game.Attack.Targets {

    public class TargetManager : MonoBehaviour {
        private static TargetManager _instance;

        public static TargetManager instance {
            get {
                if (_instance == null) {
                    _instance = FindObjectOfType<TargetManager>();
                }

                return _instance;
            }
        }

        public TargetProvider[] targetProviders;

        public delegate void bornRegistered(Target target);
        public event bornRegistered OnBornRegistered;

        public delegate void deadRegistered(Target target, int killer);
        public event deadRegistered OnDeadRegistered;

        /// <summary>
        /// Linear search that returns the first provider whose team matches, so later providers for
        /// the same team are never returned. A team with no match throws ArgumentException instead
        /// of returning null.
        /// </summary>
        public TargetProvider GetProvider(Team team) {
            TargetProvider provider = null;

            for (int a = 0; a < targetProviders.Length; ++a) {
                if (targetProviders[a].team == team) {
                    provider = targetProviders[a];
                    break;
                }
            }

            if (provider == null)
                throw new System.ArgumentException("No TargetProvider found for team: " + team);

            return provider;
        }

        public void RegisterBorn(Target target) {
            if (OnBornRegistered != null) OnBornRegistered(target);
        }

        public void RegisterDead(Target target, int killer) {
            if (OnDeadRegistered != null) {
                OnDeadRegistered(target, killer);
            }
        }

        /// <summary>
        /// Reading instance searches the scene when nothing is cached, which normally finds this
        /// object. A component that is not the cached one removes itself.
        /// </summary>
        public void Awake() {
            if (instance == null) _instance = this;

            if (instance != this) {
                Destroy(this);
            }
        }
    } //class
} //namespace
