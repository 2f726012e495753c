/*
 * A dog that pokes its head in from a screen edge. Start disables the head and places the body 0.5
 * units beyond the middle-left or middle-right point, or above the top center. Show tweens the IK
 * handle to a random point in the margin ranges and schedules Hide. Hide pulls the handle back to
 * its local origin and then disables the head. Clicks arrive through TargetDogCollider.
 */
using UnityEngine;

namespace BonusLevel1 {
	public class TargetDog : Target {
	
		public enum Margin { 
			Left,
			Right,
			Top
		}
	
		public Margin margin;
		public Puppet2D_IKHandle ikHead;
		public GameObject head;
	
		private void Start () {
			DisableHead();

			switch (margin) {
				case Margin.Left:
					transform.position = new Vector3(
						Cam2D.Instance.MiddleLeft.x - 0.5f,
						Cam2D.Instance.MiddleLeft.y,
						transform.position.z);
						break;
					case Margin.Right:
							transform.position = new Vector3(
							Cam2D.Instance.MiddleRight.x + 0.5f,
							Cam2D.Instance.MiddleRight.y,
							transform.position.z);
							break;
						case Margin.Top:
								transform.position = new Vector3(
								Cam2D.Instance.TopCenter.x,
								Cam2D.Instance.TopCenter.y + 0.5f,
								transform.position.z);

								// Top dogs get a vertical range from 3 to 7 units below their
								// start, so a start y of 5.5 gives a range from 2.5 to -1.5.
								marginsPosY = new float[] {
									this.transform.position.y - 3.0f,
									this.transform.position.y - 7.0f

								};
								break;
				}
		}
	
	
		public new void Show () {
			head.SetActive(true);
		
			float _x = Random.Range(marginsPosX[0], marginsPosX[1]);
			float _y = Random.Range(marginsPosY[0], marginsPosY[1]);
		
			iTween.MoveTo(
			ikHead.gameObject,
			iTween.Hash("position",
				new Vector3(_x, _y, ikHead.transform.position.z),
				"time",
				ShowTweenDuration));
		
			Invoke("Hide", ShowTweenDuration + ActiveTargetDuration);
		}
	
		public new void Hide () {
			iTween.MoveTo(
				ikHead.gameObject,
				iTween.Hash("x",
				0,
				"y", 
				0,
				"time",
				HideTweenDuration,
				"islocal",
				true));
		
			Invoke("DisableHead", HideTweenDuration);
		}
	
		public new void Hit () {
			iTween.Stop(gameObject);
			parentRef.HitTargetDog(ikHead.transform.position);				
		
			iTween.MoveTo(
				ikHead.gameObject,
				iTween.Hash("x",
				0,
				"y", 
				0,
				"time",
				HideTweenDuration,
				"islocal",
				true));
		
			DisableHead();
		
			// Cancels the Hide that Show scheduled, so it cannot run again after the head is
			// already put away.
			CancelInvoke("Hide");
		}
	
	
		private void DisableHead () {
			head.SetActive(false);
		}
	}
}
