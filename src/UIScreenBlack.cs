/*
 * Dark overlay behind popup windows, driven by the animator bool isVisible. Show activates the
 * object and sets the flag, and Hide only clears it. CompleteOut deactivates the object only while
 * the flag is still false. ClickClose resumes through DataStorage and raises the hide-overlay
 * event that the root scenes use to close their windows.
 */
using UnityEngine;
using Zalmera;
using GetOffMyLawn;

public class UIScreenBlack : MonoBehaviour
{
    void Start()
    {
        EventDispatcher.GetInstance().OnHideScreenBlack += HandleOnHideScreenBlack;
    }

    void HandleOnHideScreenBlack()
    {
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        GetComponent<Animator>().SetBool("isVisible", true);
    }

    public void Hide()
    {
        GetComponent<Animator>().SetBool("isVisible", false);
    }

    public void ClickClose()
    {
        Hide();
        DataStorage.Instance.Resume(true);
        EventDispatcher.GetInstance().TriggerHideScreenBlack();
    }

    void CompleteOut()
    {
        if (!GetComponent<Animator>().GetBool("isVisible"))
        {
            gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().OnHideScreenBlack -= HandleOnHideScreenBlack;
    }
}
