using System;
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
	/// <summary>
	/// Extension for transforms so you can quickly set position x,y, or z
	/// This avoids doing tedious things like...
	/// myTransform.position = new Vector3(newX, myTransform.position.y, myTransform.position.z);
	/// 
	/// Allows for a much more readable
	/// 
	/// myTransform.SetPositionX( newX );
	/// </summary>		
	//sets a transforms position, but only modifies its x axis
	public static void SetPositionX( this Transform t, float newX )
	{
		t.position = new Vector3( newX, t.position.y, t.position.z );
	}


	//sets a transforms position, but only modifies its y axis
	public static void SetPositionY( this Transform t, float newY )
	{
		t.position = new Vector3( t.position.x, newY, t.position.z );
	}


	//sets a transforms position, but only modifies its z axis
	public static void SetPositionZ( this Transform t, float newZ )
	{
		t.position = new Vector3( t.position.x, t.position.y, newZ );
	}

	public static float GetPositionX(this Transform t)
	{
		return t.position.x;
	}

	public static float GetPositionY(this Transform t)
	{
		return t.position.y;
	}

	public static float GetLocalScaleZ(this Transform t)
	{
		return t.localScale.z;
	}

	public static float GetLocalScaleX(this Transform t)
	{
		return t.localScale.x;
	}

	public static float GetLocalScaleY(this Transform t)
	{
		return t.localScale.y;
	}

	public static float GetPositionZ(this Transform t)
	{
		return t.position.z;
	}

	public static bool HasRigidbody( this GameObject gobj )
	{
		return gobj.rigidbody != null;
	}


	public static bool HasAnimation( this GameObject gobj )
	{
		return gobj.animation != null;
	}


	public static void SetSpeed( this Animation anim, float newSpeed )
	{
		anim[anim.clip.name].speed = newSpeed;
	}

	/// <summary>
	/// Fisher–Yates shuffle in place. Lists with 0 or 1 items are left unchanged.
	/// </summary>
	public static void Shuffle<T>(this IList<T> list) 
	{
		// A new Random per call is time-seeded, so two calls very close together can produce the
		// same order.
		System.Random rng = new System.Random();
		int n = list.Count;
		while (n > 1) 
		{
			n--;
			// k is in 0..n, so an element can stay where it is. With n=4, k is one of 0 through 4.
			int k = rng.Next(n + 1);
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}
}
