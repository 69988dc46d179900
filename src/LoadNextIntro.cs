using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Jumps straight to build index 8.
/// </summary>
public class LoadNextIntro : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        SceneManager.LoadScene(8);
    }
}
