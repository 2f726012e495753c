/*
 * Fills the tutorial window's title and its two target descriptions from TextManager each time it
 * is shown, then lets the base window show itself. ClickOk hides the root's black overlay and then
 * the window.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using GetOffMyLawn;
using Zalmera;
using BonusLevel1;
using UnityEngine.UI;

namespace BonusLevel1
{
    /// <summary>
    /// UI window tutorial.
    /// </summary>
    public class UIWindowTutorial : UIWindow
    {
        public Text txtTitle;
        public Text txtDummy;
        public Text txtDog;

        public void Show()
        {
            txtTitle.text = TextManager.Instance.label_TUTORIAL.ToUpper ();
            txtDummy.text = TextManager.Instance.msg_DUMMY_TARGET_DESCRIPTION;
            txtDog.text = TextManager.Instance.msg_DOG_TARGET_DESCRIPTION;
            base.Show ();
        }

        /// <summary>
        /// Clicks the OK.
        /// </summary>
        public void ClickOk()
        {
            rootRef.GetComponent<UIRootBL1>().blackRef.Hide();
            Hide();
        }
    }
}
