/*
 * A pooled bonus coin that follows a quadratic Bezier curve from P1 through P2 to P3. Tapping it
 * pays out its value through the dispatcher. Reaching the end of the curve reports a miss with no
 * overlay. Either way the coin is deactivated, so Pool.Pull can hand it out again.
 */
using UnityEngine;
using System.Collections;

namespace GetOffMyLawn
{
    public class Coin : MonoBehaviour
    {        
        private Vector3 P1, P2, P3;
        private float acc;
        private float coinSpeed;
        private Animator animator;
        private int coins;
        void OnMouseDown()
        {
            EventDispatcher.TriggerCoinTap(coins);
            Remove();
        }

        public void Launch(Vector3 P1, Vector3 P2, Vector3 P3, float coinSpeed, int coins)
        {
            this.P1 = P1;
            this.P2 = P2;
            this.P3 = P3;
            this.coins = coins;
            this.coinSpeed = coinSpeed;
            acc = 0;

            if (!animator)
            {
                animator = GetComponent<Animator>();
            }
            // The integer Random.Range excludes its upper bound, so the spin speed is 1, 2 or 3.
            animator.speed = Random.Range(1, 4);
            StartCoroutine("LaunchCoroutine");
        }

        IEnumerator LaunchCoroutine()
        {
            while (acc < 1f)
            {
                // Progress rises by coinSpeed each second, so a speed of 0.5 crosses the whole
                // curve in 2 s.
                acc += Time.deltaTime * coinSpeed;
                this.transform.position = Utils.GetQuadraticBezierPoint(P1, P2, P3, acc);
                yield return null;
            }

            EventDispatcher.TriggerCoinMiss(transform.position, false);
            Remove();
        }

        void Remove()
        {
            StopCoroutine("LaunchCoroutine");
            gameObject.SetActive(false);
        }

        void OnDrawGizmos()
        {
            if (this.collider2D != null)
            {
                Gizmos.DrawSphere(transform.position, ((CircleCollider2D)this.collider2D).radius);
            }
        }
    }
}
