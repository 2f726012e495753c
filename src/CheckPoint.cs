/*
 * A serializable time marker holding time of day, day and week, each starting at -1.
 */
using UnityEngine;

[System.Serializable]
public class CheckPoint {
	public int TimeOfDay = -1;
	public int Day = -1;
	public int Week = -1;
}
