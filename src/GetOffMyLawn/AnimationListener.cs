/*
 * Sets ShotgunManager's static animationDidEnd flag whenever ShotgunAnimEnd is called.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	public class AnimationListener : MonoBehaviour
	{
		public void ShotgunAnimEnd()
		{
			ShotgunManager.animationDidEnd = true;
		}
	}
}
