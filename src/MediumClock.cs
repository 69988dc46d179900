using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// After 7 s this loads build index 6.
/// </summary>
public class MediumClock : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("MediumClockWait");
    }

    IEnumerator MediumClockWait()
    {
        yield return new WaitForSeconds(7f);

        SceneManager.LoadScene(6);
    }
}
