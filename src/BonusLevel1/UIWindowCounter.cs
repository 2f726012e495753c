/*
 * Counts down once a second after a finished ad and raises the counter-finished event at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using GetOffMyLawn;

namespace BonusLevel1
{
    public class UIWindowCounter : UIWindow
    {
        public Text txt;

        private int counter;

        void Start()
        {
            txt.text = string.Empty;
        }

        #region Public Methods

        public new void Show()
        {
            // Starts at 4 because Counter decrements before displaying. It shows 3 at 0 s, 2 at 1
            // s, 1 at 2 s and 0 at 3 s, and calls Hide 0.1 s later.
            counter = 4;
            InvokeRepeating("Counter", 0f, 1);
        }

        #endregion

        #region Private Methods

        private void Counter()
        {
            counter--;

            if (counter == 0)
            {
                CancelInvoke("Counter");
                Invoke("Hide", 0.1f);
            }

            txt.text =  counter.ToString();

            iTween.PunchScale(txt.gameObject, iTween.Hash("amount", Vector3.one * 1.5f, "time", 0.5f));
        }

        private void Hide()
        {
            // Clears the digit before the root, through the event, removes the backdrop.
            txt.text = string.Empty;
            EventDispatcher.GetInstance().TriggerCounterFinished();
        }

        #endregion


    }
}
