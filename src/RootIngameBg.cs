using UnityEngine;

/// <summary>
/// Ingame background root, tagged RootBG: one child per time of day, named as EnumTimeOfDay.
/// </summary>
public class RootIngameBg : MonoBehaviour
{
	/// <summary>
	/// Shows the child named for the saved checkpoint's time of day and hides every other child.
	/// </summary>
	public void Init()
	{
		string bgName = ((EnumTimeOfDay)DataStorage.Instance.SavedCheckPoint.TimeOfDay).ToString();
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(child.name == bgName);
		}
	}
}
