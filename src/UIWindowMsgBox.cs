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
        Type t2 = typeof(Zalmera.TextManager);
        // TextManager must have a field named description_ plus the upper-cased name, holding at
        // least two '|' parts; if not, this throws.
        System.Reflection.FieldInfo element = t2.GetField("description_" + imgName.ToUpper());
        string[] splittedText = element.GetValue(Zalmera.TextManager.Instance).ToString().Split(new char[] { '|' });
        txt.text = splittedText[0].ToUpper() + Environment.NewLine + splittedText[1];
    }
    #endregion
}
