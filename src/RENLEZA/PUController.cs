/*
 * Takes a snapshot of the player's power-up flags for the current scene. On first access or in
 * Awake, Init copies each flag from Player.instance into powerUps and then calls
 * Player.instance.RemovePU. isInited keeps this to once per instance. PowerUps can also pack its
 * eight flags into an eight-byte array and read them back in the same order.
 */
using UnityEngine;

namespace RENLEZA
{
    public class PUController : MonoBehaviour
    {
        static PUController instance;

        public static PUController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<PUController>();
                }

                // Init can run from this getter before Awake if another script reaches Instance
                // first; isInited then stops Awake from copying and calling RemovePU a second
                // time.
                if (instance != null &&
                    instance.isInited == false)
                {
                    instance.Init();
                }

                return instance;
            }
        }

        public PowerUps powerUps;

        public bool isInited;

        public struct PowerUps
        {
            public bool PU_BouncyBullets;
            public bool PU_SniperBullets;
            public bool PU_HeavyBullets;
            public bool PU_ClusterBullets;
            public bool PU_Health;
            public bool PU_Speed;
            public bool PU_Fire;
            public bool PU_Reflection;

            public byte[] serialize()
            {
                // Each flag takes one byte, 1 for set and 0 for clear, in declaration order: with
                // only sniper and speed set, the result is 0,1,0,0,0,1,0,0.
                byte[] packet = new byte[8];

                packet[0] = (PU_BouncyBullets == true) ? (byte)1 : (byte)0;
                packet[1] = (PU_SniperBullets == true) ? (byte)1 : (byte)0;
                packet[2] = (PU_HeavyBullets == true) ? (byte)1 : (byte)0;
                packet[3] = (PU_ClusterBullets == true) ? (byte)1 : (byte)0;
                packet[4] = (PU_Health == true) ? (byte)1 : (byte)0;
                packet[5] = (PU_Speed == true) ? (byte)1 : (byte)0;
                packet[6] = (PU_Fire == true) ? (byte)1 : (byte)0;
                packet[7] = (PU_Reflection == true) ? (byte)1 : (byte)0;

                return packet;
            }

            /// <summary>
            /// The array needs at least eight bytes, and any byte other than 1, such as 2, reads as
            /// false.
            /// </summary>
            public void deserialize(byte[] s)
            {
                PU_BouncyBullets = (s[0] == 1) ? true : false;
                PU_SniperBullets = (s[1] == 1) ? true : false;
                PU_HeavyBullets = (s[2] == 1) ? true : false;
                PU_ClusterBullets = (s[3] == 1) ? true : false;
                PU_Health = (s[4] == 1) ? true : false;
                PU_Speed = (s[5] == 1) ? true : false;
                PU_Fire = (s[6] == 1) ? true : false;
                PU_Reflection = (s[7] == 1) ? true : false;
            }
        }

        void Awake()
        {
            if (instance == null ||
                instance == this)
            {
                instance = this;

                if (!isInited)
                {
                    Init();
                }
            }
            else
            {
                // Unlike the other singletons here, a duplicate destroys its whole GameObject.
                Destroy(this.gameObject);
            }
        }

        public void Init()
        {
            powerUps.PU_BouncyBullets = Player.instance.PU_BouncyBullets;
            powerUps.PU_SniperBullets = Player.instance.PU_SniperBullets;
            powerUps.PU_HeavyBullets = Player.instance.PU_HeavyBullets;
            powerUps.PU_ClusterBullets = Player.instance.PU_ClusterBullets;
            powerUps.PU_Health = Player.instance.PU_Health;
            powerUps.PU_Speed = Player.instance.PU_Speed;
            powerUps.PU_Fire = Player.instance.PU_Fire;
            powerUps.PU_Reflection = Player.instance.PU_Reflection;

            Player.instance.RemovePU();

            isInited = true;
        }
    }
}
