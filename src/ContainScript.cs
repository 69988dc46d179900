/*
 * Triggers a jumpscare when the RoomCheck point stays inside the outsideMask area through five
 * samples spread over 0.7 seconds. Update refreshes isOutside each frame and starts a new Outside
 * coroutine on every frame it is true. Each of those coroutines reads the shared flag at 0.1, 0.2,
 * 0.4, 0.5 and 0.7 seconds and sets jumpscare if all five reads are true. From then on, each
 * Update shows the jumpscare camera, turns off PLight, sets CJumpscare and starts SceneReset,
 * which frees the cursor and loads build index 0 after eight seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class ContainScript : MonoBehaviour
{
    public Transform RoomCheck;

    public LayerMask outsideMask;

    public bool isOutside;

    public bool jumpscare;

    public Animator ContainAnim;

    public GameObject JCamera;
    public GameObject JumpscareE;
    public GameObject PLight;

    // Start is called before the first frame update
    void Start()
    {
        ContainAnim = JumpscareE.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Physics.CheckSphere(RoomCheck.position, 2f, outsideMask))
        {
            isOutside = true;
        }
        else
        {
            isOutside = false;
        }

        if (isOutside == true)
        {
            StartCoroutine("Outside");
        }

        // jumpscare is never cleared here, so this block repeats every frame until the scene
        // loads.
        if (jumpscare == true)
        {
            JCamera.SetActive(true);
            PLight.SetActive(false);

            ContainAnim.SetBool("CJumpscare", true);

            StartCoroutine("SceneReset");
        }
    }

    IEnumerator Outside()
    {
        yield return new WaitForSeconds(.1f);
        if (isOutside == true)
        {
            yield return new WaitForSeconds(.1f);
            if (isOutside == true)
            {
                yield return new WaitForSeconds(.2f);
                if (isOutside == true)
                {
                    yield return new WaitForSeconds(.1f);
                    if (isOutside == true)
                    {
                        yield return new WaitForSeconds(.2f);
                        if (isOutside == true)
                        {
                            jumpscare = true;
                        }
                    }
                }
            }
        }
        StopCoroutine("Outside");
    }

    IEnumerator SceneReset()
    {
        yield return new WaitForSeconds(8f);

        Cursor.lockState = CursorLockMode.None;
        SceneManager.LoadScene(0);

        StopCoroutine("SceneReset");
    }
}
