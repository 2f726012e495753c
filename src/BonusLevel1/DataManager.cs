/*
 * Holds the bonus level's settings, set in the Inspector, and the current round's counts of coins,
 * lives and taps, shared through the static Instance that Awake assigns. Reset starts a round by
 * clearing the counts, restoring lives and clearing Stop. Accuracy, Score and CanShowTheDog are
 * worked out from the counts on each read.
 */
using UnityEngine;

namespace BonusLevel1
{
	public class DataManager : MonoBehaviour {
		public static DataManager Instance;

		public float DelayBetweenDummyTarget;
		public float PercentageDecreaseDelay;
		public float FirstThresholdDelay;
		public float SecondThresholdDelay;
		public float FirstThresholdDuration;
		public float TotalTargetTapsToShowDog;

		public int DefaultTargetValue;
		public int DefaultNumOfLives;
		public int AdExtraLives;
		public int DelayBetweenMissVocal;
		public int TotalTargetsBeforeShowDog;

		private int _coins;
		private int _lives;
		private int _totalTaps;
		private int _targetTaps;
		private int _consecutiveTaps;
		private int _lostLives;
		private int _lastNumOfConsecutiveTaps;

		/// <summary>
		/// Starts true, so the round counts as stopped until Reset clears it.
		/// </summary>
		private bool _stop = true;

		public int Coins
		{
			get{
				return this._coins;
			}
			set{
				this._coins = value;
			}
		}

		public int Lives
		{
			get{
				 return this._lives;
			}
			set{
				this._lives = value;
			}

		}

		public int LostLives
		{
			get{
				return this._lostLives;
			}
			set{
				this._lostLives = value;
			}
		}

		public int TargetTaps
		{
			get{ 
				return this._targetTaps;
			}
			set{
				this._targetTaps = value;
			}
		}

		public int TotalTaps
		{
			get{ 
				return this._totalTaps;
			}
			set{
				this._totalTaps = value;
			}
		}

		public int ConsecutiveTaps
		{
			get{
				return this._consecutiveTaps;
			}

			set{
				this._consecutiveTaps = value;
			}

		}

		public bool Stop
		{
			get{
				return this._stop;
			}

			set{
				this._stop = value;
			}
		}

		public int Accuracy
		{
			get{
				// Rounded to the nearest percent: 7 taps with 2 lives lost gives 500/7 = 71.4, so 71.
				// With no tap yet it is 0.
				return this._totalTaps == 0 ? 0 : Mathf.RoundToInt(((this._totalTaps - this._lostLives) * 100f) / this._totalTaps);
			}	
		}

		public int Score
		{
			get{
				// Accuracy raises the coin value by up to double, and the result is then doubled:
				// 10 coins at 71 accuracy gives 10 × 1.71 × 2 = 34.2, so 34.
				return Mathf.RoundToInt( (_coins * (1 + ((float)Accuracy/100)) )* 2 );
			}
		}

		public bool CanShowTheDog
		{
			get{
				
				// True at every multiple, including zero before any target tap: with 5 it holds at
				// 0, 5 and 10.
				if((_targetTaps % TotalTargetsBeforeShowDog) == 0)
					return true;

				return false;
			}
		}

		void Awake()
		{
			// Each Awake overwrites this, so the last instance awakened is the one shared.
			Instance = this;
		}

		public void Reset()
		{
			this._coins = 0;
			this._lives = this.DefaultNumOfLives;
			this._lostLives = 0;
			this._targetTaps = 0;
			this._totalTaps = 0;
			this._stop = false;
		}
	}
}
