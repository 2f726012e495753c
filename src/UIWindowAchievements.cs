/*
 * Shows and hides the achievements window by setting the Animator's "isVisible" flag, and
 * deactivates the object in CompleteOut only while that flag is still false.
 */
using GetOffMyLawn;
using UnityEngine;

public class UIWindowAchievements : UIScreen {

    public void Show() {
        gameObject.SetActive(true);
        GetComponent<Animator>().SetBool("isVisible", true);
    }

    public void Hide() {
        GetComponent<Animator>().SetBool("isVisible", false);
    }

    public void ClickClose() {
        Hide();
        EventDispatcher.GetInstance().TriggerHideScreenBlack();
    }

    /// <summary>
    /// The flag check keeps the window active if Show ran again after Hide.
    /// </summary>
    void CompleteOut() {
        if (!GetComponent<Animator>().GetBool("isVisible")) {
            gameObject.SetActive(false);
        }
    }

}
