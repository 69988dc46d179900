using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Jumps straight to build index 9.
/// </summary>
public class LoadIntro : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        SceneManager.LoadScene(9);
    }
}
