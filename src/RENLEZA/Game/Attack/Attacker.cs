/*
 * Base for tank gunners. It caches DynamicSettings, relays the tower's shot event as OnShot with
 * the spawned bullet, and fires through the tower while playing shotClip when sound is enabled.
 * shotTimer and the empty virtual Update are left for subclasses, which override Awake, Start and
 * Update and must call the base versions to keep the cache and the relay.
 */
using UnityEngine;

namespace RENLEZA.Game.Attack {
    public class Attacker : MonoBehaviour {

        public delegate void shot(GameObject bulllet);
        public event shot OnShot;

        public float shotDelay;
        protected float shotTimer = 0;

        public TankTower tankTower;

        public AudioClip shotClip;

        protected DynamicSettings ds;
        
        protected virtual void Awake() {
            ds = DynamicSettings.instance;
        }

        // Use this for initialization
        protected virtual void Start() {
            tankTower.OnShot += tankTower_OnShot;
        }

        void tankTower_OnShot(GameObject bulletObject) {
            if (OnShot != null) OnShot(bulletObject);
        }

        // Update is called once per frame
        protected virtual void Update() {

        }

        public void Shot(Vector3 shotDirection) {
            tankTower.Shot(shotDirection);

            // Needs an AudioSource on this GameObject, which is looked up again on every shot.
            if (UserSettings.SoundEnabled)
                GetComponent<AudioSource>().PlayOneShot(shotClip, UserSettings.SoundVolume);
        }
    }
} //namespace
