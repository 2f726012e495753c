/*
 * Light effect that starts hidden and pops in with a bounce from one tenth scale to full size over
 * 0.5 s. It shrinks linearly back over 0.3 s before deactivating, and spins 10 degrees per second
 * about Z while active.
 */
using UnityEngine;

public class UIScreenLight : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        transform.localScale = Vector3.one * 0.1f;
        gameObject.SetActive(true);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.bounce, "time", 0.5f));
    }

    public void Hide()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 0.1f, "easetype", iTween.EaseType.linear, "time", 0.3f, "oncomplete", "Complete", "oncompletetarget", gameObject));
    }

    void LateUpdate()
    {
        transform.Rotate(new Vector3(0, 0, 10) * Time.deltaTime);
    }

    void Complete()
    {
        gameObject.SetActive(false);
    }
}
