/*
 * Each frame a ray is cast from the patrol's head toward the player camera, and a hit on an object
 * tagged PlayerBack or PlayerFront starts a 1.5 second wait coroutine. If that side is still being
 * seen when the wait ends, the coroutine sets FPJumpscare1 or FPJumpscare2. Update then turns on
 * JCamera, sets the matching animator bool and starts SceneReset, which reloads the first scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class PatrolJumpscare : MonoBehaviour
{
    public bool PJumpscare1, PJumpscare2, FPJumpscare1, FPJumpscare2, CanFJumpscare, CanBJumpscare;
    public GameObject JCamera, PatrolWhole, PatrolB90L, PatrolB90U, PatrolB45L, PatrolB45U, PatrolBN45L, PatrolBN45U, PatrolF90L, PatrolF90U, PatrolF45L, PatrolF45U, PatrolFN45L, PatrolFN45U,
    PatrolRU, PatrolRL, PatrolLU, PatrolLL, PatrolM;
    public Transform PlayerCamera, PatrolHead;
    public LayerMask PlayerMask;
    private Animator PatrolAnim;

    void Start()
    {
        PatrolAnim = PatrolWhole.GetComponent<Animator>();
    }

    void Update()
    {
        // These flags are never cleared here, so once one is set this block runs every frame until
        // the reload, starting another SceneReset each time.
        if (FPJumpscare1 == true)
        {
            JCamera.SetActive(true);
            PatrolAnim.SetBool("PJumpscare1", true);
            StartCoroutine("SceneReset");
        }

        if (FPJumpscare2 == true)
        {
            JCamera.SetActive(true);
            PatrolAnim.SetBool("PJumpscare2", true);
            StartCoroutine("SceneReset");
        }

        RaycastHit hit1;

        // Only a ray that sees the player this frame sets these again.
        CanBJumpscare = false;
        CanFJumpscare = false;
        Vector3 fwd = PlayerCamera.position - PatrolHead.position;
        // The ray reaches 200 units and stops at the first collider, so anything between head and
        // camera blocks it.
        if (Physics.Raycast(PatrolHead.position, fwd, out hit1, 200))
        {
            if (hit1.transform.tag == "PlayerBack")
            {
                CanBJumpscare = true;
                // A fresh wait starts on every frame the back is seen.
                StartCoroutine("FPJumpscareW");
            }
            if (hit1.transform.tag == "PlayerFront")
            {
                CanFJumpscare = true;
                StartCoroutine("FPJumpscareW2");
            }   
        }
    }

    IEnumerator SceneReset()
    {
        // Scene 0 is the scene at build index 0.
        yield return new WaitForSeconds(8);
        Cursor.lockState = CursorLockMode.None;
        SceneManager.LoadScene(0);
        StopCoroutine("SceneReset");
    }
    IEnumerator FPJumpscareW()
    {
        if (CanBJumpscare == true)
        {
            yield return new WaitForSeconds(1.5f);
            // This reads the flag as the latest frame's raycast left it, so the back must still be
            // in view.
            if (CanBJumpscare == true)
            {
                FPJumpscare1 = true;
            }
        }
        StopCoroutine("FPJumpscareW");
    }

    IEnumerator FPJumpscareW2()
    {
        if (CanFJumpscare == true)
        {
            yield return new WaitForSeconds(1.5f);
            if (CanFJumpscare == true)
            {
                FPJumpscare2 = true;
            }
        }
        StopCoroutine("FPJumpscareW2");
    }
}
