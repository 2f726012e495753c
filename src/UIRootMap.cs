/*
 * Runs the map scene. Start covers the view, subscribes four dispatcher events, hides the dark
 * overlay and fades the cover out after 0.1 s. A selected level loads the ingame scene. The coin
 * and lives events each open their window together with the overlay, and the hide-overlay event
 * closes whichever of the two windows is open. Home, ingame and shop moves fade to cover for 0.3 s
 * and load after 0.4 s. OnDestroy removes the same four handlers.
 */
using UnityEngine;
using System.Collections;
using Zalmera;
using GetOffMyLawn;

public class UIRootMap : MonoBehaviour
{
    public UIScreenFader faderRef;
    public UIScreenBlack blackRef;
    public UIWindowInApp inappRef;
    public UIWindowLives livesRef;

    private IEnumerator Start()
    {
        faderRef.FillScreen();
        EventDispatcher.GetInstance().OnSelectedLevel += HandleOnSelectedLevel;
        EventDispatcher.GetInstance().OnShowWinInapp += HandleOnShowWinInapp;
        EventDispatcher.GetInstance().OnShowWinLives += HandleOnShowWinLives;
        EventDispatcher.GetInstance().OnHideScreenBlack += HandleOnHideScreenBlack;
        blackRef.Hide();
        yield return new WaitForSeconds(0.1f);
        faderRef.FadeOut(0.3f);
    }

    void HandleOnSelectedLevel()
    {
        GoToIngame();
    }

    void HandleOnShowWinInapp()
    {
        // Skipped while the window is already active, so repeated events don't run Show again on
        // an open window.
        if (!inappRef.gameObject.activeSelf)
        {
            inappRef.Show();
            blackRef.Show();    
        }
    }

    void HandleOnShowWinLives()
    {
        if (!livesRef.gameObject.activeSelf)
        {
            livesRef.Show();
            blackRef.Show();    
        }

    }

    void HandleOnHideScreenBlack()
    {
        // Both windows are checked separately; either, both or neither may be closed.
        if (inappRef.gameObject.activeSelf)
        {
            inappRef.Hide();    
        }
        if (livesRef.gameObject.activeSelf)
        {
            livesRef.Hide();
        }
    }

    public void GoToMain()
    {
        StartCoroutine(IMain());
    }

    public void GoToIngame()
    {
        StartCoroutine(IIngame());
    }

    public void GoToShop()
    {
        StartCoroutine(IShop());
    }

    #region COROUTINES
    private IEnumerator IMain()
    {
        faderRef.FadeIn(0.3f);
        yield return new WaitForSeconds(0.4f);
        DataStorage.Instance.LoadScene(DataStorage.EnumScene.Main);
    }

    private IEnumerator IIngame()
    {
        faderRef.FadeIn(0.3f);
        yield return new WaitForSeconds(0.4f);
        DataStorage.Instance.LoadScene(DataStorage.EnumScene.Ingame);
    }

    private IEnumerator IShop()
    {
        faderRef.FadeIn(0.3f);
        yield return new WaitForSeconds(0.4f);
        DataStorage.Instance.LoadScene(DataStorage.EnumScene.Shop);
    }
    #endregion

    void OnDestroy()
    {
        EventDispatcher.GetInstance().OnSelectedLevel -= HandleOnSelectedLevel;
        EventDispatcher.GetInstance().OnShowWinInapp -= HandleOnShowWinInapp;
        EventDispatcher.GetInstance().OnShowWinLives -= HandleOnShowWinLives;
        EventDispatcher.GetInstance().OnHideScreenBlack -= HandleOnHideScreenBlack;
    }
}
