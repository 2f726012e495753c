/*
 * Runs the bonus shooting round. On mission start it resets and starts YStart. YStart pops a
 * random dummy target, waits four times the current delay, then calls NewDummyTarget for the next
 * one. Each new target shrinks that delay until it reaches a first threshold, and later YDelay
 * drops it to a second level. Hits on dummies, dogs and scenery come back through the public Hit
 * methods. These update DataManager's counters, pull effects from the pools and raise dispatcher
 * events. The round ends when lost lives reach lives.
 */
using UnityEngine;
using System.Collections;
using Zalmera;
using GetOffMyLawn;

namespace BonusLevel1 {
	public class TargetManager : MonoBehaviour {
	
		public TargetDummy[] targets;
		public TargetDog[] dogTargets;
		public Transform bg;
			
		public GameObject prefab;
		public Pool coinPool;
		public Pool missPool;
		public Pool shatterPool;
		/// <summary>
		/// Set once the delay has reached the first threshold. After that NewDummyTarget stops
		/// shrinking the delay, and YDelay has already been started.
		/// </summary>
		private bool timerStarts;

		/// <summary>
		/// Used as the rise, visible and sink time of each dummy, and as the base of YStart's wait.
		/// </summary>
		public float delayBetweenDummyTarget;
	
		private int defaultTargetValue;
		/// <summary>
		/// Time of the last spoken miss line. Voice lines play at most once every 10 seconds; other
		/// misses play a short effect.
		/// </summary>
		private float lastVoiceMissTime;
		private bool isPreparingForNewTarget;

		private void Start () {
			bg.position = Cam2D.Instance.TopCenter;
			timerStarts = false;

			EventDispatcher.GetInstance().OnStartMission += HandleOnStartMission;
			EventDispatcher.GetInstance().OnCounterFinished += HandleOnCounterFinished;
			EventDispatcher.GetInstance().OnAbortMission += HandleOnAbortMission;

			AdsManager.Instance.OnAdFinished += HandleOnAdFinished;
		}


		void OnDestroy () {
			EventDispatcher.GetInstance().OnStartMission -= HandleOnStartMission;
			EventDispatcher.GetInstance().OnCounterFinished -= HandleOnCounterFinished;
			EventDispatcher.GetInstance().OnAbortMission -= HandleOnAbortMission;

			AdsManager.Instance.OnAdFinished -= HandleOnAdFinished;
		}
	
		private void Reset () {
			DataManager.Instance.Reset();
			delayBetweenDummyTarget = DataManager.Instance.DelayBetweenDummyTarget;
			defaultTargetValue = DataManager.Instance.DefaultTargetValue;
			timerStarts = false;
			StopAllCoroutines();
		}

		#region Event Handlers
		private void HandleOnStartMission () {
			Reset();

			StartCoroutine("YStart");
			SoundManager.Instance.Play(SoundManager.SoundType.Voice, "start" + Random.Range(1, 3), 1.0f);
		}


		/// <summary>
		/// Unpauses play and asks for a target; NewDummyTarget stops any pending YStart before it
		/// starts a new one.
		/// </summary>
		private void HandleOnCounterFinished () {
			DataManager.Instance.Stop = false;
			NewDummyTarget();
			EventDispatcher.GetInstance().TriggerNewLife();
		}


		/// <summary>
		/// A fully watched ad grants extra lives; any other result ends the match.
		/// </summary>
		private void HandleOnAdFinished (AdsManager.AdFinishedState state) {
			if (state == AdsManager.AdFinishedState.Finished ) {
				DataManager.Instance.Lives += DataManager.Instance.AdExtraLives;
			} else {
				EventDispatcher.GetInstance().TriggerMatchFinished();
			}
		}


		private void HandleOnAbortMission () {
			DataManager.Instance.Stop = true;
		}
		#endregion


		#region Public Methods
		public void NewDummyTarget () {
			// While Stop is set no target appears, which also ends the YStart loop that calls back
			// into this method.
			if (DataManager.Instance.Stop) {
				return;
			}

			StopCoroutines();

			if (timerStarts == false) {
				// Each call shrinks the delay by PercentageDecreaseDelay percent: a delay of 2.0
				// at 10 percent becomes 1.8, then 1.62. Once it reaches FirstThresholdDelay it is
				// clamped there and YDelay starts.
				delayBetweenDummyTarget -= (delayBetweenDummyTarget * DataManager.Instance.PercentageDecreaseDelay) / 100;
				if (delayBetweenDummyTarget <= DataManager.Instance.FirstThresholdDelay) {
					timerStarts = true;
					delayBetweenDummyTarget = DataManager.Instance.FirstThresholdDelay;
					StartCoroutine("YDelay");
				}
			}

			StartCoroutine("YStart");
		}


		/// <summary>
		/// Picks a random dog. With these timings its head stays up until 1.5 s after Show, then
		/// takes 0.5 s to retract.
		/// </summary>
		public void NewDogTarget () {
			TargetDog _target = dogTargets[Random.Range(0, dogTargets.Length)];

			_target.ShowTweenDuration = 0.5f;
			_target.HideTweenDuration = 0.5f;
			_target.ActiveTargetDuration = 1.0f;

			_target.Show();

			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "wood_arm", 0.3f);
		}


		/// <summary>
		/// Stops only coroutines started by the name "YStart", which is how this class starts it in
		/// both places.
		/// </summary>
		public void StopCoroutines () {
			StopCoroutine("YStart");
		}


		/// <summary>
		/// The payout uses the streak as read before it is incremented. A target worth 1 with 3
		/// consecutive taps pays 4 coins, and the streak becomes 4.
		/// </summary>
		public void HitTargetDummy (int numOfCoins, Vector3 pos) {
			int _coins = numOfCoins + DataManager.Instance.ConsecutiveTaps;
			DataManager.Instance.Coins += _coins;
			DataManager.Instance.ConsecutiveTaps += 1;
			DataManager.Instance.TotalTaps += 1;
			DataManager.Instance.TargetTaps += 1;

			GameObject _GO = coinPool.Pull();
			_GO.transform.position = new Vector3(pos.x, pos.y + 2.0f, -7.0f);
			_GO.SetActive(true);

			GameObject _GO2 = shatterPool.Pull();
			_GO2.transform.position = new Vector3(pos.x, pos.y + 2.0f, -7.0f);
			_GO2.gameObject.SetActive(true);
		
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "wood_shatter" + Random.Range(1, 3), 0.5f);
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "coin" + Random.Range(1, 5), 0.3f);
		
			EventDispatcher.GetInstance().TriggerNewCoin(Camera.main.ScreenToWorldPoint(
				new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f)),
				_coins);

			if (DataManager.Instance.CanShowTheDog) {
				NewDogTarget();
			}
		}


		public void HitTargetDog (Vector3 pos) {
			DataManager.Instance.ConsecutiveTaps += 1;
			DataManager.Instance.TotalTaps += 1;
			DataManager.Instance.Lives += 1;

			GameObject _GO = shatterPool.Pull();
			_GO.transform.position = new Vector3(pos.x, pos.y + 2.0f, -7.0f);
			_GO.gameObject.SetActive(true);

			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "wood_shatter" + Random.Range(1, 3), 0.5f);
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "new_life", 0.2f);

			EventDispatcher.GetInstance().TriggerNewLife();
		}


		/// <summary>
		/// A scenery click always breaks the streak. While play runs, it also costs a life and
		/// shows a miss marker at the mouse position.
		/// </summary>
		public void HitNonTarget () {
			DataManager.Instance.ConsecutiveTaps = 0;
			if (DataManager.Instance.Stop == false) {
				DataManager.Instance.TotalTaps += 1;
				DataManager.Instance.LostLives += 1;

				if (Time.time > lastVoiceMissTime + 10) {
					SoundManager.Instance.Play(SoundManager.SoundType.Voice, "miss" + Random.Range(1, 6), 1.0f);
					lastVoiceMissTime = Time.time;
				} else {
					SoundManager.Instance.Play(SoundManager.SoundType.Effect, "miss", 1.0f);
				}

				Vector3 _pos = Camera.main.ScreenToWorldPoint(
					new Vector3(Input.mousePosition.x,
					            Input.mousePosition.y,
					            0.0f));

				Transform _Miss = missPool.Pull().transform;
				_Miss.transform.parent = transform;
				_Miss.position = new Vector3(_pos.x, _pos.y, -7.0f);
				_Miss.gameObject.SetActive(true);

				EventDispatcher.GetInstance().TriggerMissed(Camera.main.ScreenToWorldPoint(
					new Vector3(Input.mousePosition.x, Input.mousePosition.y, -7.0f)));
			}

			// The Stop check makes the match end only once. Stop is set first, every dummy then
			// sinks using the current delay, and MatchFinished fires last.
			if (DataManager.Instance.LostLives >= DataManager.Instance.Lives && DataManager.Instance.Stop == false) {
				DataManager.Instance.Stop = true;

				foreach (TargetDummy _target in targets) {
					_target.Hide(delayBetweenDummyTarget);
				}

				EventDispatcher.GetInstance().TriggerMatchFinished();
			}
		}

		#endregion


		#region Private methods
		private IEnumerator YStart () {
			TargetDummy _target = targets[Random.Range(0, targets.Length)];

			_target.Show(delayBetweenDummyTarget,
			           delayBetweenDummyTarget, 
			           delayBetweenDummyTarget);

			// The coin value is set after Show; it is read only when the target is clicked.
			_target.numOfCoins = defaultTargetValue;
			
			yield return new WaitForSeconds(delayBetweenDummyTarget +  // Show
			                                delayBetweenDummyTarget +  // ActiveDuration
			                                delayBetweenDummyTarget +  // Hide
			                                delayBetweenDummyTarget); // just in case...

			// Without a click, the next target appears after four delays, for example 7.2 s at a
			// delay of 1.8.
			NewDummyTarget();
		}


		/// <summary>
		/// After FirstThresholdDuration the delay drops to SecondThresholdDelay. Three seconds
		/// later a voice line plays, unless the round has stopped.
		/// </summary>
		private IEnumerator YDelay () {
			print ("ydelay");
			yield return new WaitForSeconds(DataManager.Instance.FirstThresholdDuration);
			delayBetweenDummyTarget = DataManager.Instance.SecondThresholdDelay;

			yield return new WaitForSeconds(3.0f);
			if ( !DataManager.Instance.Stop ) {
				SoundManager.Instance.Play(SoundManager.SoundType.Voice, "insane" + Random.Range(1, 3), 1.0f);
			}
		}
		#endregion
	}
}
