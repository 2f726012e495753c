/*
 * Settings screen that locks its buttons while a SocialManager sign-in is in progress. The start
 * event dims every button and starts a 3 s timer by name. Either the success callback or the timer
 * running out calls HandleOnAuthenticate, which stops the timer and restores the buttons. Each
 * click handler returns early while disableBtns is set. The sound button flips SoundManager's mute
 * and its img_x marker, and achievements opens the overlay and window, which UIRootMain closes on
 * the hide-overlay event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using Zalmera;
using UnityEngine.UI;

public class UIScreenSettings : UIScreen
{
    public UIRootMain rootRef;

    public Button btnHome;
    public Button btnSound;
    public Button btnFacebook;
    public Button btnGoogle;
    public Button btnAchievements;
    public Button btnRestore;

    /// <summary>
    /// Set only by DisableButtons and checked at the top of all six click handlers.
    /// </summary>
    private bool disableBtns;

    void Start()
    {
        SocialManager.Instance.OnAuthenticationSucceedCallback += HandleOnAuthenticate;
        SocialManager.Instance.OnAuthenticationStarts += HandleOnStartAuthentication;

        // The img_x marker is shown exactly when sound is muted.
        btnSound.transform.FindChild("img_x").gameObject.SetActive(SoundManager.Instance.Mute);
        CheckAuthentificationFacebook();
        CheckAuthentificationGoogle();
    }

    void OnDestroy()
    {
        SocialManager.Instance.OnAuthenticationSucceedCallback -= HandleOnAuthenticate;
        SocialManager.Instance.OnAuthenticationStarts -= HandleOnStartAuthentication;
    }

    void HandleOnStartAuthentication()
    {
        DisableButtons(true);
        StartCoroutine("IDelayAuthenticate");
    }

    void HandleOnAuthenticate(bool isAuthenticated)
    {
        // The timer was started by name, so it can be stopped by name.
        StopCoroutine("IDelayAuthenticate");
        DisableButtons(false);
        CheckAuthentificationGoogle();
    }

    private void DisableButtons(bool state)
    {
        disableBtns = state;
        // GetComponentsInChildren skips inactive objects here, so buttons hidden at that moment
        // are not dimmed.
        Button[] btns = GetComponentsInChildren<Button>();
        // Dimming keeps each colour's RGB and changes only its alpha; re-enabling sets alpha to
        // 1.0 rather than restoring the earlier value. Tint transitions are switched off while
        // dimmed, so presses give no colour feedback.
        float alpha = state ? 0.25f : 1.0f;
        foreach (Button b in btns)
        {
            b.transition = state ? Selectable.Transition.None : Selectable.Transition.ColorTint;
            Image[] ims = b.GetComponentsInChildren<Image>();
            foreach (Image im in ims)
            {
                im.color = new Color(im.color.r, im.color.g, im.color.b, alpha);    
            }
            Text[] txts = b.GetComponentsInChildren<Text>();
            foreach (Text txt in txts)
            {
                txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, alpha);
            }
        }
    }

    private void CheckAuthentificationFacebook()
    {
    }

    private void CheckAuthentificationGoogle()
    {
    }

    private IEnumerator IDelayAuthenticate()
    {
        yield return new WaitForSeconds(3.0f);
        HandleOnAuthenticate(false);
    }

    public void ClickHome()
    {
        if (disableBtns)
        {
            return;
        }
        rootRef.ShowScreen(rootRef.mainRef);
    }

    public void ClickSound()
    {
        if (disableBtns)
        {
            return;
        }
        // The marker is set to the new state before Mute flips; example: with Mute true the marker
        // is hidden and Mute becomes false.
        if (SoundManager.Instance.Mute)
        {
            btnSound.transform.FindChild("img_x").gameObject.SetActive(false);
        }
        else
        {
            btnSound.transform.FindChild("img_x").gameObject.SetActive(true);
        }
        SoundManager.Instance.Mute = !SoundManager.Instance.Mute;
    }

    public void ClickFacebook()
    {
        if (disableBtns)
        {
            return;
        }

        rootRef.infoRef.Show(TextManager.Instance.msg_SIGNIN_FACEBOOK, UIWindowInfo.Type.FacebookSingIn, 0f);
    }

    public void ClickGoogle()
    {
        if (disableBtns)
        {
            return;
        }
    }

    public void ClickAchievements()
    {
        if (disableBtns)
        {
            return;
        }

        rootRef.blackRef.Show();
        rootRef.achievementsRef.Show();
    }

    public void ClickRestore()
    {
        if (disableBtns)
        {
            return;
        }
    }
}
