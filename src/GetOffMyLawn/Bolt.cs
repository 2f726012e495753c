/*
 * A crossbow bolt that flies straight, pierces enemies and ends on a timer or on a bulldozer.
 * SetDestinationVector aims it far past the tapped point. Update moves it each frame and damages
 * each overlapped enemy once. RemoveBolt ends it early after five distinct enemies or on any
 * bulldozer collider. Damage scales with the saved crossbow upgrade level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GetOffMyLawn { 
    public class Bolt : Bullet {

        private int hits;

        /// <summary>
        /// Instance IDs of enemies already damaged, so an enemy that stays overlapped across
        /// frames, or has several colliders under one root, is hit only once.
        /// </summary>
        private readonly List<int> _hitTargets = new List<int>();
        
        public override float GetHitRadius()
        {
            return 0.2f;
        }

        public override float GetSpeed()
        {
            return 90;
        }
        
        public override void Dispose()
        {
            Destroy(this.gameObject);
        }

        public override int GetDamage()
        {
            // Example: at upgrade level 2 this is (int)(50 * 1.25) = 62, since the cast truncates
            // 62.5.
            return (int) (50 * GetDamageUpgradeMultiplier());
        }

        public override void OnHitEnemy(AbstractEnemy enemy)
        {
        }
        
        void Start()
        {
            // At 90 units per second the bolt covers 270 units in 3 seconds, short of the 300-unit
            // point set by SetDestinationVector, so a bolt that hits nothing is disposed here.
            Invoke("Dispose", 3f);
        }

        void Update()
        {
            if (target != null)
            {
                transform.position = Vector3.MoveTowards(transform.position, target.Value, Time.deltaTime * GetSpeed());
                //check for hits....
                var overlaps = Physics2D.OverlapCircleAll(transform.position, GetHitRadius(), mobsLayer);
                foreach (var hit in overlaps)
                {
                    AbstractEnemy enemy = hit.transform.root.GetComponentInChildren<AbstractEnemy>();
                    if (enemy != null)
                    {
                        // A BulldozerCoup collider never takes damage, while any other tag,
                        // BulldozerBody included, damages the enemy before the removal check
                        // below.
                        if ((hit.tag != "BulldozerCoup") && (enemy != null && !_hitTargets.Contains(enemy.GetInstanceID())))
                        {
                            enemy.Hit(this.GetDamage(), this);
                            _hitTargets.Add(enemy.GetInstanceID());
                            hits++;

                            // The fifth distinct enemy ends the bolt, and the break skips any
                            // remaining overlaps this frame.
                            if (hits == 5)
                            {
                                RemoveBolt();
                                break;
                            }
                           
                        }

                        if (hit.tag == "BulldozerCoup" || hit.tag == "BulldozerBody")
                        {
                            RemoveBolt();
                            break;
                        }
                    }
                }

                return;
            }
        }

        void RemoveBolt()
        {
            target = null;
            CancelInvoke("Dispose");
            this.Dispose();
        }

        public void SetDestinationVector(Vector3 tgt)
        {
            // Stretches the aim to 300 units along the direction to tgt: from the origin toward
            // (3, 4) the target becomes (180, 240).
            target = transform.position + (tgt - transform.position).normalized * 300;

            var direction = tgt - transform.position;
            transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x)*Mathf.Rad2Deg);
        }

        private static float GetDamageUpgradeMultiplier()
        {
            // Levels 1 to 5 give 1.0 to 2.0 in steps of 0.25, and any other level falls back to
            // 1.0.
            switch (DataStorage.Instance.SavedArmory.Crossbow.UpgradeLevel)
            {
                case 1:
                    return 1.0f;
                case 2:
                    return 1.25f;
                case 3:
                    return 1.5f;
                case 4:
                    return 1.75f;
                case 5:
                    return 2.0f;
                default:
                    return 1.0f;
            }
        }
    }
}
