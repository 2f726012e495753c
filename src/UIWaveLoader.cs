using UnityEngine;
using GetOffMyLawn;
using UnityEngine.UI;

/// <summary>
/// Rotates a circle by half a turn over the level's waves.
/// </summary>
public class UIWaveLoader : MonoBehaviour
{
    public Image imgCircle;

    int MAX;
    int counter;

    // --------------- PUBLIC ---------------

    public void Init()
    {
        // Counter starts at zero on each Init, so Init must run once per level.
        EventDispatcher.GetInstance().OnNewWave += HandleOnNewWave;

        // Resetando al zero.
        imgCircle.transform.localEulerAngles = Vector3.zero;
        counter = 0;
    }

    // --------------- HANDLERS ---------------

    void HandleOnNewWave()
    {
        MAX = DataStorage.Instance.LevelNumOfWaves;
        counter += 1;
        // With 4 waves each step is -45 degrees, with 7 waves -180/7, so the last wave reaches -180.
        iTween.RotateTo(imgCircle.gameObject, iTween.Hash("z", counter * (-180f / MAX), "time", 0.5, "islocal", true));
    }

    // --------------- LIFE CYCLE ---------------

    void OnDestroy()
    {
        EventDispatcher.GetInstance().OnNewWave -= HandleOnNewWave;
    }
}
