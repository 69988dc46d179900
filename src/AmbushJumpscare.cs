/*
 * Every 0.3 seconds it casts a high ray and a low ray, each 100 units long, forward from the two
 * raycaster transforms. A hit on an object tagged PlayerFront or PlayerBack schedules a second
 * check one second later. If that second check still hits such an object with either ray, it shows
 * the jumpscare camera and sets the AJumpscare animator bool. Eight seconds after that it frees
 * the cursor and loads build index 0. The loopCD flag is set and cleared by the loop coroutine and
 * read by Update, so only one loop pass is pending at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AmbushJumpscare : MonoBehaviour
{
    public Transform RaycasterLow;
    public Transform RaycasterHigh;

    public Animator JumpscareAnim;

    public GameObject JCamera;
    public GameObject JumpscareE;

    public bool loopCD;

    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any Inspector value, so JumpscareE must carry an Animator or the later
        // SetBool calls fail.
        JumpscareAnim = JumpscareE.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // StartCoroutine runs AmbushJumpLoop up to its first yield at once, so loopCD is already
        // true before the next frame, and a new pass starts only after the previous one ends.
        if (loopCD == false)
        {
            StartCoroutine("AmbushJumpLoop");
        }
    }

    IEnumerator AmbushJumpLoop()
    {
        loopCD = true;

        yield return new WaitForSeconds(0.3f);

        RaycastHit hit;
        if (Physics.Raycast(RaycasterHigh.transform.position, RaycasterHigh.transform.forward, out hit, 100f))
        {
            Transform objectHit = hit.transform;
            if (objectHit.tag == "PlayerFront")
            {
                // Both tags lead to the same check; when both rays hit in one pass, two
                // IsStillThere runs start.
                StartCoroutine("IsStillThere");
            }
            if (objectHit.tag == "PlayerBack")
            {
                StartCoroutine("IsStillThere");
            }
        }

        RaycastHit hit2;
        if (Physics.Raycast(RaycasterLow.transform.position, RaycasterLow.transform.forward, out hit2, 100f))
        {
            Transform objectHit = hit2.transform;
            if (objectHit.tag == "PlayerFront")
            {
                StartCoroutine("IsStillThere");
            }
            if (objectHit.tag == "PlayerBack")
            {
                StartCoroutine("IsStillThere");
            }
        }

        loopCD = false;
        StopCoroutine("AmbushJumpLoop");
    }

    IEnumerator SceneReset()
    {
        yield return new WaitForSeconds(8f);

        Cursor.lockState = CursorLockMode.None;
        SceneManager.LoadScene(0);

        StopCoroutine("SceneReset");
    }

    IEnumerator IsStillThere()
    {
        // After one second, either ray must still hit a tagged player for the jumpscare to fire,
        // with the low ray tested first; otherwise nothing happens.
        yield return new WaitForSeconds(1f);

        RaycastHit hit;
        if (Physics.Raycast(RaycasterLow.transform.position, RaycasterLow.transform.forward, out hit, 100f))
        {
            Transform objectHit = hit.transform;
            if (objectHit.tag == "PlayerFront")
            {
                JCamera.SetActive(true);

                JumpscareAnim.SetBool("AJumpscare", true);
                StartCoroutine("SceneReset");
            }
            if (objectHit.tag == "PlayerBack")
            {
                JCamera.SetActive(true);

                JumpscareAnim.SetBool("AJumpscare", true);
                StartCoroutine("SceneReset");
            }
        }


        RaycastHit hit2;
        if (Physics.Raycast(RaycasterHigh.transform.position, RaycasterHigh.transform.forward, out hit2, 100f))
        {
            Transform objectHit = hit2.transform;
            if (objectHit.tag == "PlayerFront")
            {
                JCamera.SetActive(true);

                JumpscareAnim.SetBool("AJumpscare", true);
                StartCoroutine("SceneReset");
            }
            if (objectHit.tag == "PlayerBack")
            {
                JCamera.SetActive(true);

                JumpscareAnim.SetBool("AJumpscare", true);
                StartCoroutine("SceneReset");
            }
        }

        StopCoroutine("IsStillThere");
    }
}
