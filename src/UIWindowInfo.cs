using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Zalmera;
using GetOffMyLawn;

/// <summary>
/// Message window driven by the Animator bool "isVisible"; its OK button acts on the message type.
/// </summary>
public class UIWindowInfo : UIScreen
{
    public enum Type
    {
        Description,
        BuyCoins,
        FacebookSingIn
    }

    public Text txt;

    private Type _type;

    /// <summary>
    /// The window is activated at once, so its coroutine can run, and animates in after delay
    /// seconds.
    /// </summary>
    public void Show(string message, Type type, float delay)
    {
        _type = type;
        txt.text = message;
        gameObject.SetActive(true);
        StartCoroutine(IShow(delay));
    }

    public void Hide()
    {
        GetComponent<Animator>().SetBool("isVisible", false);
    }

    /// <summary>
    /// Sign-in starts the Facebook login, BuyCoins focuses the shop's Specials tab, and a
    /// description only closes.
    /// </summary>
    public void ClickOk()
    {
        switch (_type)
        {
            case Type.FacebookSingIn:
                SocialManager.Instance.Authenticate();
                break;
            case Type.BuyCoins:
                EventDispatcher.GetInstance().TriggerFocusShopCategory(EnumShop.Specials);
                break;
        }
        ClickClose();
    }

    public void ClickClose()
    {
        Hide();
        EventDispatcher.GetInstance().TriggerHideScreenBlack();
    }

    private IEnumerator IShow(float delay)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Animator>().SetBool("isVisible", true);
    }

    /// <summary>
    /// Called when the closing animation ends; a Show meanwhile keeps the window open.
    /// </summary>
    void CompleteOut()
    {
        if (!GetComponent<Animator>().GetBool("isVisible"))
        {
            gameObject.SetActive(false);
        }
    }
}
