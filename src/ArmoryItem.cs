/*
 * Plain data for an item bought in the armory: whether it is unlocked, how many are owned, its
 * upgrade level and its prices.
 */
using UnityEngine;

public class ArmoryItem {
	public bool WasShowed;
	public bool IsUnlocked;
	public int NumOfItems;
	public int UpgradeLevel;
	public int UnlockPrice;
	public int AmmoPrice;
	public int[] UpgradePrices;
	public string Name;
	public string Description;
		
	public string InAppID;
	public string InAppUnlockPrice;
}
