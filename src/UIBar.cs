using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// UI bar.
/// </summary>
public class UIBar : MonoBehaviour 
{
    public EnumCharacter Type;
	public UIRootIngame rootRef;
	public Image imgBar;
	public Text txtVal;

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="UIBar"/> is active.
	/// </summary>
	/// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
	public bool Active
	{
		// Reads activeSelf, not activeInHierarchy, so this can be true while a parent is inactive.
		get { return this.gameObject.activeSelf; }
		set{ this.gameObject.SetActive (value); }
	}
}
