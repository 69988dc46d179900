/*
 * Places the Ambush object at one of several fixed spots in whichever of two areas the RoomCheck
 * point is in. Update sets playerroomlocation to 1 for the lowerHWMask area or 2 for the
 * upperHWMask area, and starts a 15-second cycle coroutine that draws a random slot for that area
 * three seconds in. Every frame, Update moves Ambush to the position and turn of the current slot.
 * The coroutine writes the slot fields, both methods clear them, and Update reads them; AmbushCD
 * marks a running cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AmbushScript : MonoBehaviour
{
    public int playerroomlocation;
    public int ambushroomintlow;
    public int ambushroomintup;
    public float ambushroomfloatlow;
    public float ambushroomfloatup;

    public LayerMask upperHWMask;
    public LayerMask lowerHWMask;
    public Transform RoomCheck;

    public Transform Ambush;

    public bool AmbushCD;

    public Vector3 zero;
    public Vector3 low1;
    public Vector3 low2;
    public Vector3 low3;
    public Vector3 low4;
    public Vector3 up1;
    public Vector3 up2;
    public Vector3 up3;

    // Start is called before the first frame update
    void Start()
    {
        // These values replace any Inspector values; low1 to low4 match ambushroomintlow 1 to 4,
        // and up1 to up3 match ambushroomintup 1 to 3.
        low1 = new Vector3(29.4f, .7f, 53.9f);
        low2 = new Vector3(29.4f, .7f, 6.5f);
        low3 = new Vector3(29.4f, .7f, -32f);
        low4 = new Vector3(-7.2f, .7f, -65.2f);

        up1 = new Vector3(-13.9f, 51.2f, 50.5f);
        up2 = new Vector3(14.3f, 51f, 15.6f);
        up3 = new Vector3(14.3f, 51f, -31.6f);

        zero = new Vector3(0f, -300f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
        // Both checks run each frame, so if the 2-unit sphere touches both areas the upper one
        // wins; touching neither leaves playerroomlocation at its last value.
        if (Physics.CheckSphere(RoomCheck.position, 2f, lowerHWMask))
        {
            playerroomlocation = 1;

            // AmbushCD is false only between the end of a cycle and the next Update, so the other
            // area's slot is cleared just before a new cycle starts.
            if (AmbushCD == false)
            {
                ambushroomfloatup = 0f;
                ambushroomintup = 0;
            }
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, upperHWMask))
        {
            playerroomlocation = 2;

            if (AmbushCD == false)
            {
                ambushroomfloatlow = 0f;
                ambushroomintlow = 0;
            }
        }

        if (AmbushCD == false)
        {
            StartCoroutine("AmbushFifteenSecondLoop");
        }


        // Both slots can be nonzero after the player changes area between cycles; the up checks
        // run last, so the upper position then wins.
        if (ambushroomintlow == 0 && ambushroomintup == 0)
        {
            Ambush.transform.position = zero;
        }

        if (ambushroomintlow == 1)
        {
            Ambush.transform.position = low1;
            Ambush.transform.localRotation = Quaternion.Euler(0f, 270f, 0f);
        }
        if (ambushroomintlow == 2)
        {
            Ambush.transform.position = low2;
            Ambush.transform.localRotation = Quaternion.Euler(0f, 270f, 0f);
        }
        if (ambushroomintlow == 3)
        {
            Ambush.transform.position = low3;
            Ambush.transform.localRotation = Quaternion.Euler(0f, 270f, 0f);
        }
        if (ambushroomintlow == 4)
        {
            Ambush.transform.position = low4;
            Ambush.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        }
        if (ambushroomintup == 1)
        {
            Ambush.transform.position = up1;
            Ambush.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        }
        if (ambushroomintup == 2)
        {
            Ambush.transform.position = up2;
            Ambush.transform.localRotation = Quaternion.Euler(0f, 270f, 0f);
        }
        if (ambushroomintup == 3)
        {
            Ambush.transform.position = up3;
            Ambush.transform.localRotation = Quaternion.Euler(0f, 270f, 0f);
        }
    }

    IEnumerator AmbushFifteenSecondLoop()
    {
        AmbushCD = true;

        yield return new WaitForSeconds(3f);

        if (playerroomlocation == 1)
        {
            // Random.Range with floats can return both ends, and each boundary goes to the lower
            // slot: 0 to 1 gives slot 1, 2.7 gives slot 3, and exactly 4 gives slot 4.
            ambushroomfloatlow = Random.Range(0f, 4f);

            if (ambushroomfloatlow <= 1f)
            {
                ambushroomintlow = 1;
            }
            if (ambushroomfloatlow > 1f && ambushroomfloatlow <= 2f)
            {
                ambushroomintlow = 2;
            }
            if (ambushroomfloatlow > 2f && ambushroomfloatlow <= 3f)
            {
                ambushroomintlow = 3;
            }
            if (ambushroomfloatlow > 3f && ambushroomfloatlow <= 4f)
            {
                ambushroomintlow = 4;
            }
        }
        if (playerroomlocation == 2)
        {
            ambushroomfloatup = Random.Range(0f, 3f);

            if (ambushroomfloatup <= 1f)
            {
                ambushroomintup = 1;
            }
            if (ambushroomfloatup > 1f && ambushroomfloatup <= 2f)
            {
                ambushroomintup = 2;
            }
            if (ambushroomfloatup > 2f && ambushroomfloatup <= 3f)
            {
                ambushroomintup = 3;
            }
        }
        // playerroomlocation keeps its last value after the player leaves both areas, so a slot
        // may have just been drawn; this clears every slot so Ambush goes to zero.
        if (Physics.CheckSphere(RoomCheck.position, 2f, upperHWMask) == false && Physics.CheckSphere(RoomCheck.position, 2f, lowerHWMask) == false)
        {
            ambushroomfloatlow = 0f;
            ambushroomintlow = 0;
            ambushroomfloatup = 0f;
            ambushroomintup = 0;
        }

        // The drawn slot holds for the remaining 12 seconds of the cycle.
        yield return new WaitForSeconds(12f);

        AmbushCD = false;
        StopCoroutine("AmbushFifteenSecondLoop");
    }
}
