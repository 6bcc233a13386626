/*
 * Keeps one team's live enemy targets, grouped by TargetType, and picks one for an AI gunner.
 * Births and deaths arrive from TargetManager, and only targets of other teams are stored. A death
 * that leaves no tracked enemies raises OnAllEnemiesDestroyed. Selection walks the attacker's type
 * priority and accepts the first target that passes a horizontal raycast visibility test.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLEZA.Game.Attack.Targets {
    public class TargetProvider : MonoBehaviour {
        Dictionary<TargetType, List<Target>> _targetMap;
        /// <summary>
        /// Created on first use, whichever member reaches it first.
        /// </summary>
        private Dictionary<TargetType, List<Target>> targetMap {
            get {
                if (_targetMap == null) {
                    _targetMap = new Dictionary<TargetType, List<Target>>();
                }

                return _targetMap;
            }
        }

        public Team team;

        public delegate void allTargetsDestoyed();
        public event allTargetsDestoyed OnAllEnemiesDestroyed;

        /// <summary>
        /// Requires a TargetManager in the scene when this wakes; targets born before this point
        /// are never added.
        /// </summary>
        void Awake() {
            TargetManager.instance.OnBornRegistered += TargetManager_OnBornRegistered;
            TargetManager.instance.OnDeadRegistered += TargetManager_OnDeadRegistered;
        }

        void TargetManager_OnDeadRegistered(Target target, int killer) {
            if (target.team != team) {
                RemoveTarget(target);
            }
        }

        void TargetManager_OnBornRegistered(Target target) {
            if (target.team != team) {
                AddTarget(target);
            }
        }
        
        /// <summary>
        /// Does not check for duplicates, so a target reported born twice is listed twice and needs
        /// two deaths to leave.
        /// </summary>
        private void AddTarget(Target target) {
            if (!targetMap.ContainsKey(target.Type)) {
                targetMap.Add(target.Type, new List<Target>());
            }

            targetMap[target.Type].Add(target);
        }

        /// <summary>
        /// The empty check runs on every enemy death, even one that was not tracked. While nothing
        /// is tracked, each further enemy death raises OnAllEnemiesDestroyed again.
        /// </summary>
        private void RemoveTarget(Target target) {
            if (targetMap.ContainsKey(target.Type)) {
                if(targetMap[target.Type].Contains(target))
                    targetMap[target.Type].Remove(target);
            }

            if (GetTargetsCount() <= 0) {
                if (OnAllEnemiesDestroyed != null) OnAllEnemiesDestroyed();
            }
        }

        /// <summary>
        /// With KeepCurrent, a still-visible current target is returned at once. Otherwise the
        /// priorities are walked in order; with ChangeToBetter the current target is kept when its
        /// own type is reached before a visible target of an earlier type was found. Example: with
        /// priority [Tank, Base] and a visible Base as current, a visible Tank is returned instead,
        /// otherwise the Base is kept. Any other setting simply takes the first visible target by
        /// priority.
        /// </summary>
        public Target GetTarget(AttackerAI attacker, Target currentTarget) {
            if (currentTarget != null && attacker.ChangeTarget == ChangeTarget.KeepCurrent && TargetIsVisible(attacker.transform, currentTarget.transform)) {
                return currentTarget;
            }
            
            TargetType[] prioritys = attacker.TypePriority;
            for (int a = 0; a < prioritys.Length; ++a) {
                if (currentTarget != null && prioritys[a] == currentTarget.Type && attacker.ChangeTarget == ChangeTarget.ChangeToBetter && TargetIsVisible(attacker.transform, currentTarget.transform)) {
                    return currentTarget;
                }

                Target target = GetTarget(attacker, prioritys[a]);
                if (target != null) {
                    return target;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first visible target in registration order, or null when none of this type
        /// is tracked or visible.
        /// </summary>
        public Target GetTarget(AttackerAI attacker, TargetType targetType) {
            if (!targetMap.ContainsKey(targetType)) {
                return null;
            }

            List<Target> targets = targetMap[targetType];

            foreach (Target target in targets ) {
                if (TargetIsVisible(attacker.transform, target.transform)) {
                    return target;
                }
            }

            return null;
        }

        private int GetTargetsCount() {
            int count = 0;
            foreach (var targets in targetMap.Values) {
                count += targets.Count;
            }

            return count;
        }

        /// <summary>
        /// Casts from the attacker's x and z at height 0.2 along the flat direction, so height
        /// differences are ignored. The target counts as visible only when its transform is the
        /// root of the first object hit.
        /// </summary>
        private bool TargetIsVisible(Transform from, Transform to) {
            Vector3 selfPos = from.position;
            Vector3 dir = to.position - selfPos;
            selfPos.y = 0.2f;
            dir.y = 0;

            RaycastHit hit;
            bool visible = Physics.Raycast(selfPos, dir, out hit) && hit.transform.root == to;

            return visible;
        }
    } //class
} //namespace
