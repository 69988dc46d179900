using UnityEngine;

/// <summary>
/// Holds the Sound entries as set in the inspector. No code here reads them.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
