/*
 * Base screen: Active mirrors the GameObject's own active flag, and PrevScreen holds the back step
 * that UIRootMain records.
 */
using UnityEngine;

public class UIScreen : MonoBehaviour
{
    private UIScreen _prevScreen;
    public UIScreen PrevScreen
    {
        get { return _prevScreen; }
        set { _prevScreen = value; }
    }

    public bool Active
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }
}
