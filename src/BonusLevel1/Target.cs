/*
 * Base class for bonus-level targets. It holds the random position ranges and the show, hide and
 * visible durations that TargetDog reads. TargetDog redeclares Show, Hide and Hit with new, so its
 * versions run only through a TargetDog reference.
 */
using UnityEngine;

namespace BonusLevel1 {
	public class Target : MonoBehaviour {
		public TargetManager parentRef;
		public float[] marginsPosX;
		public float[] marginsPosY;

		private float _showTweenDuration;
		public float ShowTweenDuration  {
			get { return _showTweenDuration; }
			set { _showTweenDuration = value; }
		}
	
		private float _hideTweenDuration;
		public float HideTweenDuration {
			get { return _hideTweenDuration; }
			set { _hideTweenDuration = value; }
		}
	
		private float _activeTargetDuration;
		public float ActiveTargetDuration {
			get { return _activeTargetDuration; }
			set { _activeTargetDuration = value; }
		}
	
		public void Show () {
		}
	
		public void Hide () {
		}
	
		public void Hit () {
		}
	}
}
