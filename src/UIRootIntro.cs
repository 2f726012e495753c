using UnityEngine;
using System.Collections;
using GetOffMyLawn;
using UnityEngine.UI;

/// <summary>
/// Intro scene root with a skip button and a voucher code field.
/// </summary>
public class UIRootIntro : MonoBehaviour
{
    public UIScreenFader faderRef;
    public InputField input;

    private string url = "http://games.example/get-off-my-lawn/ajax/voucher.php";

    private IEnumerator Start()
    {
        faderRef.FillScreen();
        yield return new WaitForSeconds(0.1f);
        faderRef.FadeOut(0.3f);
    }

    public void ClickSkip()
    {
        StartCoroutine(ILoadMain());
    }

    /// <summary>
    /// The 0.4 s wait outlasts the 0.3 s fade so the scene loads behind a full cover.
    /// </summary>
    private IEnumerator ILoadMain()
    {
        faderRef.FadeIn(0.3f);
        yield return new WaitForSeconds(0.4f);
        DataStorage.Instance.LoadScene(DataStorage.EnumScene.Main);
    }

    public void ClickVoucher()
    {
        StartCoroutine(YWWW(input.text));
    }

    /// <summary>
    /// Posts the code as field "code" and writes the server's reply back into the input field; a failed request
    /// leaves the code there.
    /// </summary>
    private IEnumerator YWWW(string code)
    {
        WWWForm form = new WWWForm();
        form.AddField("code", code);

        WWW www = new WWW(url, form);
        yield return www;

        if (www.error == null)
            input.text = www.text;
    }
}
