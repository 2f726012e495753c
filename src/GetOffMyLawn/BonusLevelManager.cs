/*
 * Runs the coin-catching bonus level. LaunchCoins throws pooled coins along curves from random
 * spawn points, speeding up after each one, until the allowed misses are used up; it then stores
 * the accuracy. Coins and a screen-sized background collider report taps and misses through static
 * dispatcher events, which the handlers here count. A mission start resets the counters and starts
 * a new launch loop.
 */
using System.Collections;
using UnityEngine;

namespace GetOffMyLawn
{    
    public class BonusLevelManager : MonoBehaviour
    {
        /// <summary>
        /// Percent by which the launch interval shrinks after each coin.
        /// </summary>
        [Range(1, 10)]
        public int percentageIncrement;
        public int allowedMisses;
        public float startingInterval;
        public float coinSpeed;

        public GameObject[] spawnPoints;

        Pool pool;
        float interval;
        float height;
        float width;
        
        int misses;
        int totalTaps;

        EventDispatcher.CoinMiss onCoinMiss;
        EventDispatcher.CoinTap onCoinTap;
        EventDispatcher.StartMission onStartMission;

        void Start()
        {
            if (spawnPoints == null || spawnPoints.Length == 0)
            {
                Debug.LogError("Set spawn points!");
            }
            pool = GetComponent<Pool>();

            height = Cam2D.Instance.Height;
            width = Cam2D.Instance.Width;

            // Centers a camera-sized collider on the view, so a click that misses every coin lands
            // here and counts as a miss.
            transform.position = Cam2D.Instance.transform.position;
            transform.SetPositionZ(0.1f);
            ((BoxCollider2D)collider2D).size = new Vector2(width, height);

            // The handlers are kept so that OnDestroy can remove them from the static events and
            // the long-lived dispatcher.
            EventDispatcher.OnCoinMiss += onCoinMiss = (Vector3 pos, bool showOverlay) =>
            { 
                misses++;
                totalTaps++;
            };

            EventDispatcher.OnCoinTap += onCoinTap = (int coinsCollected) =>
            {
                totalTaps++;
                BonusLevel2Score.Instance.CoinsCollected += coinsCollected;
            };

            EventDispatcher.GetInstance().OnStartMission += onStartMission = () =>
            {
                ResetGame();
                StartGame();
            };

            StartGame();
        }

        void OnDestroy()
        {
            EventDispatcher.OnCoinMiss -= onCoinMiss;
            EventDispatcher.OnCoinTap -= onCoinTap;
            EventDispatcher.GetInstance().OnStartMission -= onStartMission;
        }
         
        /// <summary>
        /// Each coin flies from a spawn point, up past a control point between about 1.13 and 1.7
        /// screen heights, down to a random x at y 0. Each launch is worth one more than the last:
        /// the first coin is worth 1, the fifth is worth 5.
        /// </summary>
        IEnumerator LaunchCoins()
        {
            int coinsAmount = 1;

            interval = startingInterval;
            while (misses < allowedMisses)
            {
                float maxHeight = height * 1.7f;
                Vector3 P1 = spawnPoints[Random.Range(0, spawnPoints.Length)].transform.position;
                Vector3 P3 = new Vector3(Random.Range(0f, width), 0, -1f);
                Vector3 P2 = new Vector3((P1.x + P3.x) / 2, Random.Range(maxHeight / 1.5f, maxHeight), -0.1f);
                
                GameObject coinGO = pool.Pull();
                coinGO.gameObject.SetActive(true);
                coinGO.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
                
                Coin coin = coinGO.GetComponent<Coin>();
                coin.Launch(P1, P2, P3, coinSpeed, coinsAmount++);

                yield return new WaitForSeconds(interval);

                // Shrinks the wait geometrically: 1.0 s at 10 percent becomes 0.9 s, then 0.81 s.
                interval -= percentageIncrement / 100f * interval;

            }

            // Coins that fall count as both a tap and a miss. For example, 20 taps with 5 misses
            // give an accuracy of 75.
            BonusLevel2Score.Instance.Accuracy = (int)(((float)(totalTaps - misses) / totalTaps) * 100f);

            print(BonusLevel2Score.Instance);
        }

        private void ResetGame()
        {
            misses = 0;
            totalTaps = 0;
        }

        private void StartGame()
        { 
            StartCoroutine(LaunchCoins());
        }

        void OnMouseDown()
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = 0;
            EventDispatcher.TriggerCoinMiss(pos, true);
        }
    }

}
