/*
 * Hard sets the static difficulty to 3, and Update shows HardObject only while it is 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DifficultyMenu : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene loads; it starts at 0.
    /// </summary>
    private static int difficulty;
    public GameObject TimeObject;
    public GameObject HardObject;

    public void Hard()
    {
        difficulty = 3;
    }

    void Update()
    {
        if (difficulty == 3)
        {
            HardObject.SetActive(true);
        }
        if (difficulty != 3)
        {
            HardObject.SetActive(false);
        }
    }
}
