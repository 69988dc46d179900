using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// After 39 s this returns to scene 0.
/// </summary>
public class NightmareClockEnding : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("NightmareClockWait");
    }

    IEnumerator NightmareClockWait()
    {
        yield return new WaitForSeconds(39f);

        SceneManager.LoadScene(0);
    }
}
