using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// After 10 s this returns to scene 0.
/// </summary>
public class EasyEnding : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("EasyEndingWait");
    }

    IEnumerator EasyEndingWait()
    {
        yield return new WaitForSeconds(10f);

        SceneManager.LoadScene(0);
    }
}
