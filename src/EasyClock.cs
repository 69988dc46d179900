using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// After 7 s this loads build index 5.
/// </summary>
public class EasyClock : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("EasyClockWait");
    }

    IEnumerator EasyClockWait()
    {
        yield return new WaitForSeconds(7f);

        SceneManager.LoadScene(5);
    }
}
