/*
 * Runs the main-menu scene. Start hides every screen and window, covers the view with the fader
 * and subscribes to the hide-overlay event; IInit shows the main screen after 0.5 s and fades the
 * cover out. ShowScreen fades to cover, swaps screens behind the cover in IShowScreen and fades
 * back, recording the old screen as the new one's PrevScreen. Escape walks back along PrevScreen,
 * closing the achievements window first if it is open. Map, shop and quit fade to cover before
 * loading a scene or quitting.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using Zalmera;
using UnityEngine.UI;
using GetOffMyLawn;

public class UIRootMain : MonoBehaviour
{
    public UIScreenMain mainRef;
    public UIScreenSettings settingsRef;
    public UIScreenFader faderRef;
    public UIScreenBlack blackRef;
    public UIWindowAchievements achievementsRef;
    public UIWindowInfo infoRef;

    /// <summary>
    /// Stays null until IInit runs; IShowScreen dereferences it, so screen changes need IInit to
    /// have finished.
    /// </summary>
    private UIScreen _cScreen;
    public UIScreen CurrentScreen
    {
        get { return _cScreen; }
    }

    void Start()
    {
        mainRef.Active = false;
        settingsRef.Active = false;
        achievementsRef.Active = false;
        infoRef.Active = false;
        faderRef.FillScreen();
        blackRef.Hide();
        EventDispatcher.GetInstance().OnHideScreenBlack += HandleOnHideScreenBlack;

        StartCoroutine(IInit());
    }

    void HandleOnHideScreenBlack()
    {
        if (achievementsRef.Active)
        {
            achievementsRef.Hide();
        }
    }

    public void ShowScreen(UIScreen screen, float delay = 0.3f)
    {
        faderRef.FadeIn(delay);
        StartCoroutine(IShowScreen(screen, delay));
    }

    public void GoToMap()
    {
        StartCoroutine(IMap());
    }

    public void GoToShop()
    {
        StartCoroutine(IShop());
    }

    public void Quit()
    {
        StartCoroutine(IQuit());
    }

    void LateUpdate()
    {
        // Escape is ignored before IInit, on the main screen and while the fader is still moving,
        // so a second press cannot start an overlapping swap.
        if (Input.GetKeyDown(KeyCode.Escape) && _cScreen != null && _cScreen != mainRef && !faderRef.IsFading)
        {
            if (achievementsRef.Active)
            {
                achievementsRef.Hide();
            }
            else
            {
                ShowScreen(_cScreen.PrevScreen);
            }
        }
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().OnHideScreenBlack -= HandleOnHideScreenBlack;
    }

    #region COROUTINES
    private IEnumerator IInit()
    {
        yield return new WaitForSeconds(0.5f);

        if (SaveManager.Instance == null)
        {
            Debug.Log("is null");
        }
        else
        {
            Debug.Log("Day: " + DataStorage.Instance.SavedCheckPoint.TimeOfDay);
        }

        mainRef.Active = true;
        _cScreen = mainRef;
        faderRef.FadeOut(0.3f);
    }

    private IEnumerator IShowScreen(UIScreen screen, float delay)
    {
        yield return new WaitForSeconds(delay);

        _cScreen.Active = false;
        yield return new WaitForSeconds(0.1f);
        screen.Active = true;
        // Example: going from main to settings sets settings.PrevScreen to main, so Escape on
        // settings returns to main.
        screen.PrevScreen = _cScreen;
        _cScreen = screen;

        faderRef.FadeOut(delay);
    }

    private IEnumerator IMap()
    {
        // The 0.4 s wait lets the 0.3 s fade finish covering the view before the scene load
        // starts.
        faderRef.FadeIn(0.3f);
        yield return new WaitForSeconds(0.4f);
        DataStorage.Instance.LoadScene(DataStorage.EnumScene.Map);
    }

    private IEnumerator IShop()
    {
        faderRef.FadeIn(0.3f);
        yield return new WaitForSeconds(0.4f);
        DataStorage.Instance.LoadScene(DataStorage.EnumScene.Shop);
    }

    private IEnumerator IQuit()
    {
        faderRef.FadeIn(0.5f);
        yield return new WaitForSeconds(1.0f);
        Application.Quit();
    }
    #endregion
}
