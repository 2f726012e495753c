/*
 * Fills a fixed set of ranking rows from a list of top players, numbering them from 1, and can
 * hide all rows.
 */
using BonusLevel1;
using Zalmera;
using System.Collections.Generic;
using UnityEngine;

namespace BonusLevel1
{
    public class UITopContent : MonoBehaviour
    {
        public UITopPlayerItem[] items;

        #region Public Methods

        /// <summary>
        /// items needs at least list.Count entries. Rows past the list keep their previous state,
        /// so Hide is what clears them.
        /// </summary>
        public void Show(List<DataStorage.TopPlayer> list)
        {
            gameObject.SetActive(true);

            for (int i = 0; i < list.Count; i++)
            {
                items[i].Set(i + 1,
                             list[i].picture,
                             list[i].name,
                             list[i].score);

                items[i].gameObject.SetActive(true);
            }
        }

        public void Hide()
        {
            for (int i = 0; i < items.Length; i++)
            {
                items[i].gameObject.SetActive(false);
            }
        }

        #endregion
    }
}
