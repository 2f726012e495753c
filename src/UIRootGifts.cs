/*
 * Covers the gifts scene with the fader on start, waits 0.5 s, then fades the cover out over 0.3
 * s.
 */
using UnityEngine;
using System.Collections;
using Zalmera;
using GetOffMyLawn;

public class UIRootGifts : MonoBehaviour 
{
    public UIScreenBlack blackRef;
    public UIScreenFader faderRef;
    public UIWindowInfo infoRef;

    private IEnumerator Start()
    {
        faderRef.FillScreen();
        yield return new WaitForSeconds(0.5f);

        faderRef.FadeOut(0.3f);
    }
}
