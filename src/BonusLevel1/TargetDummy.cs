/*
 * A pop-up target that rises from a hidden y to a random point, stays there, then sinks back.
 * TargetManager calls Show with three durations, and a coroutine starts the sink after the rise
 * and visible time. A click reports the hit, snaps the target down at once and asks for the next
 * target after the stored hide duration.
 */
using UnityEngine;
using System.Collections;

namespace BonusLevel1 {
	public class TargetDummy : MonoBehaviour {
	
		public TargetManager parentRef;
	
		public float[] marginsPosX;
		public float[] marginsPosY;
		public float hiddenPosY;

		private float hideDuration;
	
		public int numOfCoins;
	
		private void Start () {
			this.transform.position = new Vector3(
				this.transform.position.x,
				this.hiddenPosY,
				this.transform.position.z);
		}

		public void Show (float tweenDuration, float visibleDuration, float hideTweenDuration) {
			// Stored so that a click can wait this long before it requests the next target.
			this.hideDuration = hideTweenDuration;

			float _x = Random.Range(marginsPosX[0], marginsPosX[1]);
			float _y = Random.Range(marginsPosY[0], marginsPosY[1]);
		
			transform.localEulerAngles = Vector3.zero;
		
			this.transform.position = new Vector3(
				_x,
				hiddenPosY,
				transform.position.z);
		
			iTween.MoveTo(
				gameObject,
				iTween.Hash(
					"y",
					_y,
					"time",
					tweenDuration,
					"easetype",
					iTween.EaseType.easeOutBack));
		
			// The sink starts after the rise time plus the visible time, for example 0.8 + 0.8 =
			// 1.6 s after Show.
			StartCoroutine(YHide(tweenDuration + visibleDuration, hideTweenDuration));
		}

		private IEnumerator YHide (float delay, float tweenDuration) {
			yield return new WaitForSeconds(delay);
			Hide(tweenDuration);
		}

		public void Hide (float tweenDuration) {
			iTween.MoveTo(
				gameObject,
				iTween.Hash(
					"y",
					hiddenPosY,
					"time",
					tweenDuration,
					"easetype",
					iTween.EaseType.easeInBack));
		}

		private void OnMouseDown () {
			iTween.Stop(gameObject);
			parentRef.HitTargetDummy(numOfCoins, transform.position);

			transform.position = new Vector3(
				transform.position.x,
				hiddenPosY,
				transform.position.z);

			// Stops the manager's pending YStart and this target's YHide, so neither runs after
			// the hit. NewTarget then restarts the cycle.
			parentRef.StopCoroutines();
			StopAllCoroutines();

			Invoke("NewTarget", hideDuration);
		}

		private void NewTarget () {
			parentRef.NewDummyTarget();
		}
	}
}
