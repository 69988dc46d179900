using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// After 12 s this returns to scene 0.
/// </summary>
public class MediumEnding : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("MediumEndingWait");
    }
    
    IEnumerator MediumEndingWait()
    {
        yield return new WaitForSeconds(12f);

        SceneManager.LoadScene(0);
    }
}
