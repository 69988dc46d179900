using UnityEngine;

/// <summary>
/// Switches the game to fullscreen when the scene starts.
/// </summary>
public class Fullscreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Screen.fullScreen = true;
    }
}
