/*
 * Runs a leaderboard window for the current level. Show sends a request for the top entries to
 * BackendManager, shows the loader and hides the content until an answer arrives. When the list
 * comes back, the request-top handler fills the content and hides the loader. A backend callback
 * instead replaces the loader text with the check-connection message. Both handlers are subscribed
 * in Start and removed in OnDestroy, so they only run while the window exists.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using GetOffMyLawn;
using Zalmera;
using BonusLevel1;
using UnityEngine.UI;

namespace BonusLevel1
{
    /// <summary>
    /// UI window top.
    /// </summary>
    public class UIWindowTop : UIWindow
    {
        public UITopContent contentAllRef;
        public UILoader loaderAllRef;
        public Text txtTitle;

        void Start()
        {
            // The loader shown by Show is only replaced through these two handlers, so without
            // these subscriptions the window would keep showing the loader.
            BackendManager.Instance.OnRequestTopCallback += HandleOnRequestTopCallback;
            BackendManager.Instance.OnBackendCallback += HandleOnBackendCallback;
        }

        void OnDestroy()
        {
            BackendManager.Instance.OnRequestTopCallback -= HandleOnRequestTopCallback;
            BackendManager.Instance.OnBackendCallback -= HandleOnBackendCallback;
        }

        #region Backend Callbacks

        /// <summary>
        /// Handles the on backend callback.
        /// </summary>
        /// <param name="msg">Message.</param>
        void HandleOnBackendCallback(string msg)
        {
            // The message argument is ignored, and the loader stays visible with the connection
            // text in place of its normal text.
            loaderAllRef.txt.text = TextManager.Instance.msg_CHECK_CONNECTION;
        }

        /// <summary>
        /// LIST ALL HANDLERS================================================
        /// </summary>
        /// <param name="list">List.</param>
        void HandleOnRequestTopCallback (List<DataStorage.TopPlayer> list)
		{
			contentAllRef.Show(list);
			
            loaderAllRef.Hide();
        }

        #endregion

        #region Show and Hide 

        /// <summary>
        /// Show this instance.
        /// </summary>
        public void Show()
        {
            // Results do not come back from this call but through HandleOnRequestTopCallback; the
            // second argument passed is 10.
            BackendManager.Instance.RequestTop(DataStorage.Instance.CurrentLevel, 10);
            loaderAllRef.Show();
            contentAllRef.Hide();
            txtTitle.text = TextManager.Instance.label_ALL.ToUpper ();
            base.Show();
        }

        #endregion

        private void HandleOnSucceeded(string msg)
        {
            switch (msg)
            {
                case "TOP_5":
                    break;                    
                case "POS_SCORE":
                    break;
            }
        }

        /// <summary>
        /// Clicks the close.
        /// </summary>
        public void ClickClose()
        {
            // Removing a newly built delegate for the same method detaches a matching subscription
            // if one exists and does nothing otherwise.
            EventDispatcher.GetInstance().OnSucceeded -= new EventDispatcher.Succeeded(HandleOnSucceeded);
            // The black overlay and player panel belong to the shared root, so they are hidden
            // there before the window itself.
            rootRef.GetComponent<UIRootBL1>().blackRef.Hide();
            rootRef.GetComponent<UIRootBL1>().winPlayerRef.Hide();
            this.Hide();
        }

    }

}
