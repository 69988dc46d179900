/*
 * On each left click, a ray of up to MaxDistance from PlayerCamera that hits an object tagged
 * Cabnet2 sets Opened on that object's Animator, and CloseWait clears it one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cabnet2Open : MonoBehaviour
{
    public Transform PlayerCamera;

    public float MaxDistance = 15;

    private Animator anim;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Pressed();
        }
    }

    void Pressed()
    {
        RaycastHit hit;
        if (Physics.Raycast(PlayerCamera.transform.position, PlayerCamera.transform.forward, out hit, MaxDistance))
        {
            Transform objectHit = hit.transform;
            if (objectHit.tag == "Cabnet2")
            {
                // The Animator is on a parent of the hit collider.
                anim = objectHit.GetComponentInParent<Animator>();
                anim.SetBool("Opened", true);

                StartCoroutine("CloseWait");
            }
        }
    }

    IEnumerator CloseWait()
    {
        // Copied before waiting because a later click can replace anim, so each wait closes the
        // cabinet it opened.
        Animator opened = anim;
        yield return new WaitForSeconds(1f);

        opened.SetBool("Opened", false);
    }
}
