/*
 * Drives a first-person CharacterController. Each frame, Update samples ground and ceiling overlap
 * spheres and toggles a crawl posture when the Crawl button is pressed. A coroutine that keeps
 * restarting itself applies axis input and accumulated gravity. The cc flag blocks further posture
 * changes for 0.1 seconds after each toggle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovementScript : MonoBehaviour
{
    public CharacterController controller;

    public float speed = 0.3f;
    public float gravity = -0.1f;

    public Transform groundCheck;
    public float groundDistance = 4f;
    public LayerMask groundMask;

    public float roofDistance = 8f;

    public Transform character;
    public Transform roofCheck;
    public LayerMask roofMask;

    bool cantStand;
    Vector3 velocity;
    bool isGrounded;
    bool isCrawling;
    Vector3 scaleChangeUp, scaleChangeDown;
    Vector3 positionChangeUp;
    bool cc;
    Animator anim;

    void Awake()
    {
        scaleChangeUp = new Vector3(0f, 0.8f, 0f);
        scaleChangeDown = new Vector3(0f, -0.8f, 0f);
        positionChangeUp = new Vector3(0f, 11f, 0f);
        anim = character.GetComponent<Animator>();
    }

    bool update2cd;
    void Update()
    {
        if (!update2cd)
        {
            // The coroutine moves the controller at once, before its first yield. It keeps
            // update2cd set until it resumes after Update in a later frame, so movement runs at
            // most every second frame and no amount is scaled by frame time.
            StartCoroutine("Update2");
        }
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);
        cantStand = Physics.CheckSphere(roofCheck.position, roofDistance, roofMask);

        if (!isCrawling)
        {
            if (!cc)
            {
                if (Input.GetButtonDown("Crawl"))
                {
                    isCrawling = true;
                    character.transform.localScale += scaleChangeDown;
                    // Setting cc here also keeps the crawling block below from undoing the toggle
                    // in this same frame, since isCrawling is already true by the time that block
                    // runs.
                    cc = true;
                    // Speed is multiplied by raw axis input on each movement tick, with no frame
                    // time.
                    speed = 0.13f;
                    StopCoroutine("Cooldown");
                    StartCoroutine("Cooldown");
                }
            }

            anim.SetBool("IsCrawling", false);
        }

        if (isCrawling)
        {
            if (!cc)
            {
                if (Input.GetButtonDown("Crawl"))
                {
                    // Standing is refused while the roof sphere overlaps roofMask, and the button
                    // press is simply ignored.
                    if (!cantStand)
                    {
                        isCrawling = false;
                        controller.Move(positionChangeUp);
                        character.transform.localScale += scaleChangeUp;
                        cc = true;
                        speed = 0.3f;
                        StopCoroutine("Cooldown");
                        StartCoroutine("Cooldown");
                    }
                }
            }

            anim.SetBool("IsCrawling", true);
        }
    }

    IEnumerator Cooldown()
    {
        yield return new WaitForSeconds(0.1f);
        cc = false;
    }
    IEnumerator Update2()
    {

        update2cd = true;
        if (isGrounded && velocity.y < 0)
        {
            // While grounded and falling, velocity.y is pinned at -0.3 before gravity is added, so
            // each grounded tick pushes the controller down by 0.4. In the air it keeps growing by
            // gravity each tick: -0.1, -0.2, -0.3 and so on.
            velocity.y = -0.3f;
        }



        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");



        if (x != 0)
        {
            anim.SetBool("IsMoving", true);
        }

        if (y != 0)
        {
            anim.SetBool("IsMoving", true);
        }

        if (x == 0 && y == 0)
        {
            anim.SetBool("IsMoving", false);
        }



        Vector3 move = transform.right * x + transform.forward * y;

        controller.Move(move * speed);


        velocity.y += gravity;

        controller.Move(velocity);



        yield return new WaitForSeconds(0.01f);
        update2cd = false;
        StopCoroutine("Update2");
    }

}
