using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A click ends the intro cutscene, plays the sound jumpscare and starts the look-around animation.
/// </summary>
public class IntroCutscene : MonoBehaviour
{
    public GameObject CutsceneManager;
    public GameObject SoundJumpscare;

    public Animator LookAroundAnimator;
    public Transform LookAroundTransform;

    // Start is called before the first frame update
    void Start()
    {
        LookAroundAnimator = LookAroundTransform.transform.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            SoundJumpscare.SetActive(true);
            CutsceneManager.SetActive(false);

            LookAroundAnimator.SetBool("Clicked", true);
        }
    }
}
