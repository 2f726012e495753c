using UnityEngine;
using UnityEngine.UI;

namespace BonusLevel1
{
    /// <summary>
    /// Waiting panel shown while a backend request runs; callers write a connection error into txt.
    /// </summary>
    public class UILoader : MonoBehaviour
    {
        public Text txt;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
