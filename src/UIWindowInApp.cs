/*
 * Drives the in-app window with an Animator "isVisible" flag: Show activates and raises it, Hide
 * lowers it, and CompleteOut deactivates the object.
 */
using GetOffMyLawn;
using UnityEngine;

public class UIWindowInApp : MonoBehaviour {

    public void Show() {
        gameObject.SetActive(true);
        GetComponent<Animator>().SetBool("isVisible", true);
    }

    public void Hide() {
        GetComponent<Animator>().SetBool("isVisible", false);
    }

    /// <summary>
    /// Closing also triggers the dispatcher's hide-screen-black event along with the hide
    /// animation.
    /// </summary>
    public void ClickClose() {
        Hide();
        EventDispatcher.GetInstance().TriggerHideScreenBlack();
    }

    void CompleteOut() {
        if (!GetComponent<Animator>().GetBool("isVisible")) {
            gameObject.SetActive(false);
        }
    }
}
