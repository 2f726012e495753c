/*
 * Covers and uncovers the screen by tweening its Image fill amount with iTween. FadeIn fills from
 * 0 to 1 clockwise, and FadeOut empties from 1 to 0 counter-clockwise, after which CompleteOut
 * deactivates the object. IsFading turns true on either call and false only when a FadeOut
 * completes, so after FadeIn alone it stays true. FillScreen covers instantly without a tween.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Zalmera;

public class UIScreenFader : UIScreen
{
    private bool _isFading;
    public bool IsFading
    {
        get { return _isFading; }
    }

    public void FillScreen()
    {
        gameObject.SetActive(true);
        GetComponent<Image>().fillAmount = 1.0f;
    }

    public void FadeIn(float duration = 0.3f)
    {
        _isFading = true;
        gameObject.SetActive(true);
        GetComponent<Image>().fillClockwise = true;
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", duration, "onupdate", "OnUpdate", "oncompletetarget", this.gameObject));
    }

    public void FadeOut(float duration = 0.3f)
    {
        _isFading = true;
        // FadeOut does not activate the object itself; the callers shown here run FillScreen or
        // FadeIn before it.
        GetComponent<Image>().fillClockwise = false;
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", duration, "onupdate", "OnUpdate", "oncomplete", "CompleteOut", "oncompletetarget", this.gameObject));
    }

    public void FadeInOut()
    {
        gameObject.SetActive(true);
        StartCoroutine(IFadeInOut());
    }

    private IEnumerator IFadeInOut()
    {
        FadeIn(0.3f);
        // With a 0.5 s wait, the 0.3 s fade-in completes and the screen stays covered for about
        // 0.2 s before fading out.
        yield return new WaitForSeconds(0.5f);
        FadeOut(0.3f);
    }

    #region EVENTS
    void OnUpdate(float val)
    {
        GetComponent<Image>().fillAmount = val;
    }

    void CompleteOut()
    {
        _isFading = false;
        gameObject.SetActive(false);
    }
    #endregion
}
