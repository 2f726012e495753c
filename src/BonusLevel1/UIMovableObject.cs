/*
 * Flies an object from one world position to another: Move resets its scale, activates it and
 * tweens it over 0.5 s, and iTween's completion callback CompleteMove then deactivates it.
 */
#region Includes
using UnityEngine;
#endregion

namespace BonusLevel1
{
    public class UIMovableObject : MonoBehaviour
    {
        #region Public Methods
        public void Move(Vector3 from, Vector3 to)
        {
            transform.position = from;
            transform.localScale = Vector3.one;
            gameObject.SetActive(true);
            iTween.MoveTo(gameObject, iTween.Hash("position", to, "time", 0.5f, "oncomplete", "CompleteMove", "oncompletetarget", gameObject));
        }
        #endregion

        #region Private Methods
        void CompleteMove()
        {
            gameObject.SetActive(false);
        }
        #endregion
    }
}
