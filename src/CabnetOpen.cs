/*
 * The same click, open and close flow for objects tagged Cabnet with a default reach of 10: a ray
 * hit sets Opened, and CloseWait clears it a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CabnetOpen : MonoBehaviour
{
    public Transform PlayerCamera;

    public float MaxDistance = 10;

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
            if (objectHit.tag == "Cabnet")
            {
                // GetComponentInParent checks the hit object first, then its parents; if none has
                // an Animator, anim is null and SetBool fails.
                anim = objectHit.GetComponentInParent<Animator>();
                anim.SetBool("Opened", true);

                StartCoroutine("CloseWait");
            }
        }
    }

    IEnumerator CloseWait()
    {
        Animator opened = anim;
        yield return new WaitForSeconds(1f);

        opened.SetBool("Opened", false);
    }
}
