using UnityEngine;
using RENLEZA;

namespace RENLEZA.Game.Destroy
{
    public class NetDestroyable : Destroyable
    {
        private PlayerHost host;

        protected override void Start()
        {
            base.Start();
            host = GetComponent<PlayerHost>();


            host.OnCatchHealth += host_OnCatchHealth;
        }

        void host_OnCatchHealth(int value)
        {
            TakeHealingAndBoostMaxHp(value);
        }

        public override void TakeDamage(float damage, int attacker)
        {
            Vibrate();
            base.TakeDamage(damage, attacker);
        }

        void Vibrate()
        {

#if UNITY_ANDROID
            if (VibrationManager.HasVibrator())
            {
                VibrationManager.Vibrate(100);
            }
#endif
        }
    }
}
