/*
 * Shows a fire effect for a set time: SetOnFire restarts the countdown and activates it, and
 * Update hides it at zero.
 */
using UnityEngine;

public class MobFireFXTimer : MonoBehaviour {
    float fireOutAmount = 0;
    void Update()
    {
        fireOutAmount -= Time.deltaTime;
        if(fireOutAmount <= 0)
        {
            gameObject.SetActive(false);
        }
    }

    public void SetOnFire(float seconds)
    {
        fireOutAmount = seconds;
        if(gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }

    }
}
