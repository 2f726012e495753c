/*
 * Middle in-game HUD. Init starts the wave loader, and ClickPause switches DataStorage between
 * paused and resumed, passing true in both cases.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI middle.
/// </summary>
public class UIMiddle : MonoBehaviour {

	#region Reference and setup

	public UIRootIngame rootRef;
	public UIWaveLoader loaderRef;

    public void Init()
    {
        loaderRef.Init ();
    }

    #endregion 

    #region On Click events

    /// <summary>
    /// Clicks the pause.
    /// </summary>
    public void ClickPause()
    {
		if (DataStorage.Instance.IsPause) {
			DataStorage.Instance.Resume (true);
		} else {
			DataStorage.Instance.Pause (true);
		}
    }
    #endregion
}
