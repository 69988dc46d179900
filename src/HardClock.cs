using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// After 7 s this returns to scene 0.
/// </summary>
public class HardClock : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("HardClockWait");
    }

    IEnumerator HardClockWait()
    {
        yield return new WaitForSeconds(7f);

        SceneManager.LoadScene(0);
    }
}
