using UnityEngine;

/// <summary>
/// Frees the cursor in scenes where MouseLook has locked it.
/// </summary>
public class CursorUnlock : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.None;
    }
}
