/*
 * Records which of 17 areas the RoomCheck point is in and replays that record with a delay,
 * catching the player when the current area equals the delayed one. Update numbers the area with
 * sphere checks and starts HunterPosTrack whenever HunterCD is clear. It fires the jumpscare when
 * HunterE and HardObject are both active in the hierarchy and the match holds. HunterPosTrack
 * shifts the 21 hunterroomlocation fields every 2.5 seconds, pushing the current area into slot 20
 * and dropping slot 0. SceneReset then frees the cursor and reloads build index 0 after eight
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HunterLocation : MonoBehaviour
{
    public int playerroomlocation = 1;
    /// <summary>
    /// Slots 20 down to 0 form a queue: a value written to slot 20 moves down one slot per shift
    /// and reaches slot 0 after 20 more shifts, which is 50 seconds later.
    /// </summary>
    public int hunterroomlocation20;
    public int hunterroomlocation19;
    public int hunterroomlocation18;
    public int hunterroomlocation17;
    public int hunterroomlocation16;
    public int hunterroomlocation15;
    public int hunterroomlocation14;
    public int hunterroomlocation13;
    public int hunterroomlocation12;
    public int hunterroomlocation11;
    public int hunterroomlocation10;
    public int hunterroomlocation9;
    public int hunterroomlocation8;
    public int hunterroomlocation7;
    public int hunterroomlocation6;
    public int hunterroomlocation5;
    public int hunterroomlocation4;
    public int hunterroomlocation3;
    public int hunterroomlocation2;
    public int hunterroomlocation1;
    /// <summary>
    /// All slots start at 0, and the checks below assign only 1 to 17. Once any check has matched,
    /// no catch is possible until the first recorded area reaches slot 0, 52.5 seconds after the
    /// first cycle starts.
    /// </summary>
    public int hunterroomlocation0;

    public LayerMask upperVentMask;
    public LayerMask lowerVentMask;
    public LayerMask upperVentMask2;
    public LayerMask lowerVentMask2;
    public LayerMask upperVentMask3;
    public LayerMask lowerVentMask3;
    public LayerMask lRMask;
    public LayerMask rR1Mask;
    public LayerMask rR2Mask;
    public LayerMask eRMask;
    public LayerMask kitchenMask;
    public LayerMask dRMask;
    public LayerMask ldryRmMask;
    public LayerMask upperHWMask;
    public LayerMask lowerHWMask;
    public LayerMask bR1Mask;
    public LayerMask bR2Mask;
    public Transform RoomCheck;

    public Transform Jumpscareparent;

    public GameObject JCamera;
    public GameObject HunterE;
    public GameObject HardObject;

    public Animator JumpAnimator;

    public bool HunterCD;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Inspector value with the Animator on Jumpscareparent.
        JumpAnimator = Jumpscareparent.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Every check runs, so where areas overlap the later one wins; for example, touching both
        // lRMask and kitchenMask gives 7. No match keeps the last value.
        if (Physics.CheckSphere(RoomCheck.position, 2f, upperVentMask))
        {
            playerroomlocation = 1;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, lowerVentMask))
        {
            playerroomlocation = 2;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, lRMask))
        {
            playerroomlocation = 3;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, rR1Mask))
        {
            playerroomlocation = 4;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, rR2Mask))
        {
            playerroomlocation = 5;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, eRMask))
        {
            playerroomlocation = 6;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, kitchenMask))
        {
            playerroomlocation = 7;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, dRMask))
        {
            playerroomlocation = 8;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, ldryRmMask))
        {
            playerroomlocation = 9;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, upperHWMask))
        {
            playerroomlocation = 10;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, bR1Mask))
        {
            playerroomlocation = 11;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, bR2Mask))
        {
            playerroomlocation = 12;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, lowerHWMask))
        {
            playerroomlocation = 13;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, upperVentMask2))
        {
            playerroomlocation = 14;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, upperVentMask3))
        {
            playerroomlocation = 15;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, lowerVentMask2))
        {
            playerroomlocation = 16;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, lowerVentMask3))
        {
            playerroomlocation = 17;
        }

        // HunterPosTrack sets HunterCD before its first yield, so only one shift timer runs at a
        // time.
        if (HunterCD == false)
        {
            StartCoroutine("HunterPosTrack");
        }

        if (HunterE.activeInHierarchy == true && HardObject.activeInHierarchy == true)
        {
            // Once matched, this runs every frame while the match holds and starts a SceneReset
            // each time.
            if (playerroomlocation == hunterroomlocation0)
            {
                JCamera.SetActive(true);

                JumpAnimator.SetBool("HJumpscare", true);
                StartCoroutine("SceneReset");
            }
        }
    }

    IEnumerator HunterPosTrack()
    {
        HunterCD = true;

        yield return new WaitForSeconds(2.5f);

        // Shifting from slot 0 upward copies each slot before it is overwritten; running in the
        // reverse order would copy one value into every slot.
        hunterroomlocation0 = hunterroomlocation1;
        hunterroomlocation1 = hunterroomlocation2;
        hunterroomlocation2 = hunterroomlocation3;
        hunterroomlocation3 = hunterroomlocation4;
        hunterroomlocation4 = hunterroomlocation5;
        hunterroomlocation5 = hunterroomlocation6;
        hunterroomlocation6 = hunterroomlocation7;
        hunterroomlocation7 = hunterroomlocation8;
        hunterroomlocation8 = hunterroomlocation9;
        hunterroomlocation9 = hunterroomlocation10;
        hunterroomlocation10 = hunterroomlocation11;
        hunterroomlocation11 = hunterroomlocation12;
        hunterroomlocation12 = hunterroomlocation13;
        hunterroomlocation13 = hunterroomlocation14;
        hunterroomlocation14 = hunterroomlocation15;
        hunterroomlocation15 = hunterroomlocation16;
        hunterroomlocation16 = hunterroomlocation17;
        hunterroomlocation17 = hunterroomlocation18;
        hunterroomlocation18 = hunterroomlocation19;
        hunterroomlocation19 = hunterroomlocation20;
        hunterroomlocation20 = playerroomlocation;

        HunterCD = false;
        StopCoroutine("HunterPosTrack");
    }

    IEnumerator SceneReset()
    {
        yield return new WaitForSeconds(8f);

        Cursor.lockState = CursorLockMode.None;
        SceneManager.LoadScene(0);

        StopCoroutine("SceneReset");
    }
}
