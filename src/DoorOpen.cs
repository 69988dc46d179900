/*
 * A left click whose ray hits a Door-tagged object within 20 units sets Opened on that door's
 * Animator and clears it one second later. It also shows doorCreak for five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorOpen : MonoBehaviour
{
    public Transform PlayerCamera;
    public GameObject doorCreak;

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
        if (Physics.Raycast(PlayerCamera.transform.position, PlayerCamera.transform.forward, out hit, 20f))
        {
            Transform objectHit = hit.transform;
            if (objectHit.tag == "Door")
            {
                anim = objectHit.GetComponentInParent<Animator>();
                anim.SetBool("Opened", true);
                doorCreak.SetActive(true);

                StartCoroutine("CloseWait");
                StartCoroutine("SoundReset");
            }
        }
    }

    IEnumerator CloseWait()
    {
        // Copied so that a click on another door during the wait does not redirect the close.
        Animator opened = anim;
        yield return new WaitForSeconds(1f);

        opened.SetBool("Opened", false);
    }

    IEnumerator SoundReset()
    {
        // A second click within five seconds does not extend this; the earlier run still hides
        // doorCreak on time.
        yield return new WaitForSeconds(5f);

        doorCreak.SetActive(false);

        StopCoroutine("SoundReset");
    }
}
