/*
 * Base class for lawn enemies. It tracks life, a global count of living enemies, heal events and
 * slowing, and runs the subclass's AI coroutine. Start loads stats by the concrete class name,
 * sets life from them, links the health bar found under the parent, plays the walk animation and
 * starts the AI. Damage arrives through Hit, either directly or in steps from fire and poison. Die
 * is called when life reaches zero.
 */
using System.Collections;
using UnityEngine;


namespace GetOffMyLawn
{
    public abstract class AbstractEnemy : MonoBehaviour
    {
        /// <summary>
        /// Shared by all enemy types: Awake adds one and OnDestroy removes one.
        /// </summary>
        public static int AliveEnemies = 0;
        /// <summary>
        /// Clamped at zero, so life never goes negative, however large the damage.
        /// </summary>
        public float Life
        {
            get { return currentLife; }
            set { currentLife = Mathf.Max(value, 0); }
        }

        protected float currentLife;
        protected bool isAlive = true;
        protected float healSpeed = 5f;
        protected bool isSlowed = false;
        protected HealthBar healthBar;
        protected MobFireFXTimer fireFX;

        /// <summary>
        /// Controls the AI for the enemies.
        /// </summary>
        protected abstract IEnumerator GetAI();

        /// <summary>
        /// Kills the actual character and plays its death animation.
        /// </summary>
        public abstract void Die();

        /// <summary>
        /// Gets the Stats specific for the classes implementing this.
        /// </summary>
        protected abstract Stats GetStats();

        protected abstract void SetStats(Stats stats);

        public abstract void PushBack();


        protected GameObject puffFX;


        private void Awake()
        {
            AliveEnemies++;
        }


        /// <summary>
        /// Subclass Start methods such as Buldozer's set their effect fields before calling this,
        /// because the AI starts here.
        /// </summary>
        protected virtual void Start()
        {
            SetStats(XMLManager.ReadStats(GetType().Name));

            Life = GetStats().Life;

            healthBar = transform.parent.GetComponentInChildren<HealthBar>();
            healthBar.Init(this);

            GetComponentInChildren<Animator>().Play("walk");

            StartCoroutine(GetAI());
        }


        /// <summary>
        /// Priests do not subscribe to heal events, so only other enemies gain life from OnHeal.
        /// </summary>
        private void OnEnable()
        {
            if (this is Priest)
            {
                return;
            }

            EventDispatcher.GetInstance().OnHeal += HandleHeal;
        }

        private void OnDisable()
        {
            if (this is Priest)
            {
                return;
            }

            EventDispatcher.GetInstance().OnHeal -= HandleHeal;
        }

        private void HandleHeal(float amount)
        {
            Life += amount;
        }

        protected float GetSpeed()
        {
            return GetStats().Speed * GetSpeedMultiplier();
        }

        /// <summary>
        /// When slowed, speed is halved and scaled by Tar's upgrade multiplier: a multiplier of 1.2
        /// gives 0.6. Otherwise the multiplier is 1.
        /// </summary>
        protected float GetSpeedMultiplier()
        {
            if (isSlowed)
            {
                return 0.5f * Tar.GetUpgradeMultiplier();
            }
            else if (Grandma.OnScene > 0 && !(this is Grandma))
            {
                return 1f;
            }

            return 1f;
        }

        /// <summary>
        /// Hits on an enemy already at zero life are ignored, so this path calls Die only once, on
        /// the hit that takes life to zero.
        /// </summary>
        public void Hit(float damage, MonoBehaviour bullet)
        {
            if (Life <= 0) return;

            Life -= damage;

            if (Life <= 0)
            {
                Die();

            }
        }

        protected void OnDestroy()
        {
            AliveEnemies--;
            StopAllCoroutines();
        }

        public void SetOnFire(DamageOverTime damageOverTime, MonoBehaviour bullet)
        {
            if (!isAlive)
            {
                return;
            }

            fireFX.SetOnFire(damageOverTime.seconds);
            StartCoroutine(HurtOverTime(damageOverTime, bullet));
        }

        public void Poison(DamageOverTime damageOverTime, MonoBehaviour bullet)
        {
            if (!isAlive)
            {
                return;
            }

            StartCoroutine(HurtOverTime(damageOverTime, bullet));
        }

        /// <summary>
        /// Splits the damage into five hits spread over the duration, with the first hit at once.
        /// For example, 10 damage over 2 s deals 2 every 0.4 s.
        /// </summary>
        private IEnumerator HurtOverTime(DamageOverTime damageOverTime, MonoBehaviour bullet)
        {
            int steps = 5;
            float damagePerStep = damageOverTime.damage / steps;
            int step = 0;

            while (step != steps)
            {
                Hit(damagePerStep, bullet);
                yield return new WaitForSeconds(damageOverTime.seconds / steps);
                step++;
            }
        }

        /// <summary>
        /// Nothing here clears the flag, so the slow lasts for the rest of the enemy's life.
        /// </summary>
        public void Slow()
        {
            isSlowed = true;
        }
    }
}
