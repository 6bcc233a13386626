using UnityEngine;

namespace RENLEZA.Game.Destroy
{
    /// <summary>
    /// Destrouyable by the bullet (health container)
    /// </summary>
    public class Destroyable : MonoBehaviour
    {
        /// <summary>
        /// Attacked event handler
        /// </summary>
        /// <param name="attacker">Attacker</param>
        public delegate void Damaged(int attacker);

        /// <summary>
        /// Dead event handler
        /// </summary>
        /// <param name="attacker">Attacker</param>
        public delegate void Dead(int attacker);

        /// <summary>
        /// Used for the born, healed, health-changed and max-health-changed events, which carry no
        /// data.
        /// </summary>
        public delegate void DestroyableEvent();


        /// <summary>
        /// Attacked event
        /// </summary>
        public event Damaged OnDamaged;

        /// <summary>
        /// Dead event
        /// </summary>
        public event Dead OnDead;

        public event DestroyableEvent OnBorn;

        public event DestroyableEvent OnHealed;

        public event DestroyableEvent OnHealthChanged;

        public event DestroyableEvent OnMaxHealthChanged;


        /// <summary>
        /// Current health points
        /// </summary>
        private float _hpCurrent;

        /// <summary>
        /// Maximum health points
        /// </summary>

        public float _hpMax;

        /// <summary>
        /// Every assignment raises OnHealthChanged, even when the value is unchanged.
        /// </summary>
        public float HpCurrent
        {
            get { return _hpCurrent; }
            private set
            {
                _hpCurrent = value;

                if (this.OnHealthChanged != null)
                {
                    OnHealthChanged();
                }
            }
        }

        /// <summary>
        /// Every assignment raises OnMaxHealthChanged.
        /// </summary>
        public float HpMax
        {
            get { return _hpMax; }
            private set
            {
                _hpMax = value;

                if (this.OnMaxHealthChanged != null)
                {
                    OnMaxHealthChanged();
                }
            }
        }

        /// <summary>
        /// Bullet speed multiplier after reflection
        /// </summary>
        [Range(0.0f, 1.0f)]
        public float reflection;

        /// <summary>
        /// Explosion prefab (fully-operational prefab)
        /// </summary>
        public Transform explosion;

        /// <summary>
        /// Explosion sound clip
        /// </summary>
        public AudioClip explosionClip;

        /// <summary>
        /// Dead flag. Needed to protect from destroying object multiple times
        /// because physics events delay after deleting a game object
        /// </summary>
        bool _isAlive = true;


        protected virtual void Start()
        {
            if (OnBorn != null)
                OnBorn();
        }

        /// <summary>
        /// Starts at full health, with HpMax taken from the serialized _hpMax. Awake runs before
        /// any Start, so health is set before OnBorn.
        /// </summary>
        protected virtual void Awake()
        {
            HpCurrent = HpMax;
        }

        /// <summary>
        /// Covers removal that did not go through Die: the explosion and sound still play and
        /// OnDead fires with attacker 0. Skipped during scene loads and after Die or quit, since
        /// both clear _isAlive.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (!Application.isLoadingLevel && _isAlive)
            {
                // Detached so the explosion outlives this object.
                this.explosion.parent = null;

                this.explosion.gameObject.SetActive(true);

                if (UserSettings.SoundEnabled)
                    explosion.GetComponent<AudioSource>().PlayOneShot(explosionClip, UserSettings.SoundVolume);

                _isAlive = false;

                if (OnDead != null)
                    OnDead(0);
            }
        }

        /// <summary>
        /// Clearing the flag keeps shutdown from spawning explosions or raising OnDead.
        /// </summary>
        protected virtual void OnApplicationQuit()
        {
            _isAlive = false;
        }

        /// <summary>
        /// Perform damage
        /// </summary>
        /// <param name="damage">Damage</param>
        /// <param name="attacker">Attacker</param>
        public virtual void TakeDamage(float damage, int attacker)
        {
            // ignore when dead
            if (_isAlive)
            {
                // take oll damage
                HpCurrent -= damage;

                // attack event
                if (this.OnDamaged != null)
                    OnDamaged(attacker);

                // is destroyable dead?
                if (HpCurrent <= 0)
                {
                    // fire killed event
                    if (OnDead != null)
                        OnDead(attacker);

                    // destroy self
                    Die();
                }
            }
        }

        /// <summary>
        /// The lower clamp bound is the current health, so a negative value never lowers it. For
        /// example, 30 of 50 healed by 40 gives 50. OnHealed fires even at full health.
        /// </summary>
        public virtual void TakeHealing(float value)
        {
            HpCurrent = Mathf.Clamp(HpCurrent + value, this.HpCurrent, this.HpMax);
            if (OnHealed != null)
                OnHealed();
        }

        /// <summary>
        /// Raises the max just enough to hold the heal: 40 of 50 healed by 20 sets max to 60 and
        /// health to 60. A negative value is treated as 0.
        /// </summary>
        public virtual void TakeHealingAndBoostMaxHp(float value)
        {
            if (value < 0)
            {
                Debug.LogError("Cannot buff hp for negative value");
                value = 0;
            }

            if (HpCurrent + value > HpMax)
            {
                HpMax = HpCurrent + value;
            }

            TakeHealing(value);
        }

        /// <summary>
        /// Zero or negative values are ignored; a valid value also refills health.
        /// </summary>
        public virtual void SetMaxHP(float value)
        {
            if (value > 0)
            {
                HpMax = value;
                HpCurrent = HpMax;
            }
        }

        /// <summary>
        /// Draw explosion and destroy self
        /// </summary>
        void Die()
        {
            // ignore multiple deaths
            if (!_isAlive)
                return;

            // detach parent (if any)
            this.transform.parent = null;

            // Detached so the explosion stays in the scene after this object is destroyed.
            explosion.parent = null;

            this.explosion.gameObject.SetActive(true);

            if (UserSettings.SoundEnabled)
                explosion.GetComponent<AudioSource>().PlayOneShot(explosionClip, UserSettings.SoundVolume);

            // Cleared before Destroy so OnDestroy does not raise OnDead again after TakeDamage
            // already did.
            _isAlive = false;

            Destroy(gameObject);
        }
    }
}
