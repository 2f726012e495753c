using UnityEngine;
using GetOffMyLawn;
using UnityEngine.UI;
using System;

public class UIWindowMsgBox : UIWindow
{
    public Text txt;

    #region PUBLIC
    /// <summary>
    /// Children whose names contain imgName are shown; other children with '_' in their names are
    /// hidden, and those without '_' are left as they are.
    /// </summary>
    public void Show(string imgName, string message = "")
    {
        Show();
        foreach (Transform t in transform)
        {
            if (t.name.Contains(imgName))
            {
                t.gameObject.SetActive(true);
            }
            else if (t.name.Contains("_"))
            {
                t.gameObject.SetActive(false);
            }
        }
        Type textManagerType = typeof(Zalmera.TextManager);
        // TextManager's field is description_ plus the upper-cased name, with names of two words
        // or more split by '_' (TimedBomb: description_TIMED_BOMB); it holds two '|' parts.
        System.Reflection.FieldInfo element = textManagerType.GetField("description_" + imgName.ToUpper()) ??
            textManagerType.GetField("description_" + System.Text.RegularExpressions.Regex.Replace(imgName, "(?<=[a-z])(?=[A-Z])", "_").ToUpper());
        string[] splittedText = element.GetValue(Zalmera.TextManager.Instance).ToString().Split(new char[] { '|' });
        txt.text = splittedText[0].ToUpper() + Environment.NewLine + splittedText[1];
    }
    #endregion
}
