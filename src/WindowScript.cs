/*
 * Runs a timed window-break hazard. Each frame, overlap checks around RoomCheck decide whether a
 * spawn is allowed (CanSpawn) and which of five rooms the player is in (playerroomlocation). While
 * no cooldown runs and CanSpawn holds, WindowSixtySecondLoop picks one of five window rooms at
 * random and keeps it for 60 seconds. Update moves Window to that room and, when the player stands
 * in the matching room, breaks the window and starts CooldownWait. CooldownWait rechecks after 1.5
 * s, then chains WaitForJump and SceneReset, ending with a reload of scene 0. The coroutines share
 * state only through these fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WindowScript : MonoBehaviour
{

    /// <summary>
    /// Set by WindowSixtySecondLoop for its 60 seconds; while false, Update restores every window
    /// to solid each frame and can start a new loop.
    /// </summary>
    public bool WindowCD;
    public bool CanSpawn;
    /// <summary>
    /// Raw roll in [0, 5] that WindowSixtySecondLoop maps to windowroomint.
    /// </summary>
    public float windowroomfloat;
    /// <summary>
    /// Chosen window room: 1 BR1, 2 BR2, 3 ER, 4 LowerHW, 5 Kitchen. Its numbering differs from
    /// playerroomlocation.
    /// </summary>
    public int windowroomint;
    /// <summary>
    /// Player's room from the second mask group: 1 kitchen, 2 lowerHW, 3 eR, 4 BR1M, 5 BR2M, 0 for
    /// none.
    /// </summary>
    public int playerroomlocation;

    public Transform RoomCheck;
    public Transform Window;
    public LayerMask rR1;
    public LayerMask rR2;
    public LayerMask lR;
    public LayerMask hWUp;
    public LayerMask ldryRm;
    public LayerMask ventUp;
    public LayerMask ventDown;
    public LayerMask ventUp2;
    public LayerMask ventDown2;
    public LayerMask ventUp3;
    public LayerMask ventDown3;
    public LayerMask kitchen;
    public LayerMask lowerHW;
    public LayerMask eR;
    public LayerMask BR1M;
    public LayerMask BR2M;
    public Vector3 BR1;
    public Vector3 BR2;
    public Vector3 ER;
    public Vector3 LowerHW;
    public Vector3 Kitchen;

    public GameObject kitchenbrokenwindow;
    public GameObject kitchensolidwindow;
    public GameObject hallwaybrokenwindow;
    public GameObject hallwaysolidwindow;
    public GameObject erbrokenwindow;
    public GameObject ersolidwindow;
    public GameObject br1brokenwindow;
    public GameObject br1solidwindow;
    public GameObject br2brokenwindow;
    public GameObject br2solidwindow;

    public GameObject JCamera;
    public Transform JumpscareE;
    public Animator WindowJAnim;

    private void Start()
    {
        // Hard-coded positions overwrite any inspector values; Update copies one of them to Window
        // according to windowroomint.
        BR1 = new Vector3(92.0f, 60.8f, 35.8f);
        BR2 = new Vector3(92.0f, 60.8f, -32.2f);
        ER = new Vector3(55.5f, 11.0f, 86.0f);
        LowerHW = new Vector3(-7.4f, 11.0f, 86.0f);
        Kitchen = new Vector3(-62.3f, 11.0f, 86.0f);

        // JumpscareE needs an Animator, or the SetBool call in WaitForJump throws on the null
        // result.
        WindowJAnim = JumpscareE.GetComponent<Animator>();
    }

    void Update()
    {
        // While idle, every window is reset to solid each frame; the break checks further down run
        // later in the same frame, so a still-matching room ends the frame broken.
        if (!WindowCD)
        {
            ersolidwindow.SetActive(true);
            br1solidwindow.SetActive(true);
            br2solidwindow.SetActive(true);
            hallwaysolidwindow.SetActive(true);
            kitchensolidwindow.SetActive(true);

            erbrokenwindow.SetActive(false);
            br1brokenwindow.SetActive(false);
            br2brokenwindow.SetActive(false);
            hallwaybrokenwindow.SetActive(false);
            kitchenbrokenwindow.SetActive(false);

            if (CanSpawn == true)
            {
                // StartCoroutine by name needs the string to match the method name exactly. The
                // loop sets WindowCD before its first yield, so only one loop starts per cooldown.
                StartCoroutine("WindowSixtySecondLoop");
            }
        }

        // Each check tests a 2-unit sphere at RoomCheck against one mask; touching any of these
        // eleven allows a spawn, and the combined negation below clears it. The five room masks
        // used for playerroomlocation are not part of this set.
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, rR1))
        {
            CanSpawn = true;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, rR2))
        {
            CanSpawn = true;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, lR))
        {
            CanSpawn = true;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, hWUp))
        {
            CanSpawn = true;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, ldryRm))
        {
            CanSpawn = true;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, ventUp))
        {
            CanSpawn = true;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, ventDown))
        {
            CanSpawn = true;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, ventUp2))
        {
            CanSpawn = true;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, ventDown2))
        {
            CanSpawn = true;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, ventUp3))
        {
            CanSpawn = true;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, ventDown3))
        {
            CanSpawn = true;
        }
        if (!Physics.CheckSphere(RoomCheck.position, 2.0f, ventDown) && !Physics.CheckSphere(RoomCheck.position, 2.0f, ventUp) && !Physics.CheckSphere(RoomCheck.position, 2.0f, ldryRm) && !Physics.CheckSphere(RoomCheck.position, 2.0f, hWUp) && !Physics.CheckSphere(RoomCheck.position, 2.0f, lR) && !Physics.CheckSphere(RoomCheck.position, 2.0f, rR2) && !Physics.CheckSphere(RoomCheck.position, 2.0f, rR1) && !Physics.CheckSphere(RoomCheck.position, 2.0f, ventDown2) && !Physics.CheckSphere(RoomCheck.position, 2.0f, ventDown3) && !Physics.CheckSphere(RoomCheck.position, 2.0f, ventUp2) && !Physics.CheckSphere(RoomCheck.position, 2.0f, ventUp3))
        {
            CanSpawn = false;
        }
        // Window is placed every frame for the current roll. The break uses playerroomlocation
        // from the previous frame, since it is refreshed only at the end of Update. Pairings are
        // roll 1 with room 4, 2 with 5, 3 with 3, 4 with 2 and 5 with 1.
        if (windowroomint == 1)
        {
            Window.transform.position = BR1;
            Window.transform.localRotation = Quaternion.Euler(0.0f, 270.0f, 0.0f);

            if (playerroomlocation == 4)
            {
                br1brokenwindow.SetActive(true);
                br1solidwindow.SetActive(false);

                // Started again on each frame the match holds; every instance rechecks on its own
                // after 1.5 s.
                StartCoroutine("CooldownWait");
            }
        }
        if (windowroomint == 2)
        {
            Window.transform.position = BR2;
            Window.transform.localRotation = Quaternion.Euler(0.0f, 270.0f, 0.0f);

            if (playerroomlocation == 5)
            {
                br2brokenwindow.SetActive(true);
                br2solidwindow.SetActive(false);

                StartCoroutine("CooldownWait");
            }
        }
        if (windowroomint == 3)
        {
            Window.transform.position = ER;
            Window.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

            if (playerroomlocation == 3)
            {
                erbrokenwindow.SetActive(true);
                ersolidwindow.SetActive(false);

                StartCoroutine("CooldownWait");
            }
        }
        if (windowroomint == 4)
        {
            Window.transform.position = LowerHW;
            Window.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

            if (playerroomlocation == 2)
            {
                hallwaybrokenwindow.SetActive(true);
                hallwaysolidwindow.SetActive(false);

                StartCoroutine("CooldownWait");
            }
        }
        if (windowroomint == 5)
        {
            Window.transform.position = Kitchen;
            Window.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

            if (playerroomlocation == 1)
            {
                kitchenbrokenwindow.SetActive(true);
                kitchensolidwindow.SetActive(false);

                StartCoroutine("CooldownWait");
            }
        }

        // Later checks overwrite earlier ones, so where masks overlap the highest number wins;
        // touching both kitchen and BR2M gives 5.
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, kitchen))
        {
            playerroomlocation = 1;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, lowerHW))
        {
            playerroomlocation = 2;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, eR))
        {
            playerroomlocation = 3;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, BR1M))
        {
            playerroomlocation = 4;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2.0f, BR2M))
        {
            playerroomlocation = 5;
        }
        // Touching no room mask gives 0, which pairs with no roll, so no break can trigger.
        if (!Physics.CheckSphere(RoomCheck.position, 2.0f, kitchen) && !Physics.CheckSphere(RoomCheck.position, 2.0f, lowerHW) && !Physics.CheckSphere(RoomCheck.position, 2.0f, eR) && !Physics.CheckSphere(RoomCheck.position, 2.0f, BR1M) && !Physics.CheckSphere(RoomCheck.position, 2.0f, BR2M))
        {
            playerroomlocation = 0;
        }
    }

    IEnumerator WindowSixtySecondLoop()
    {
        // Set before the first yield, so Update sees the cooldown on the very next check and does
        // not start a second loop.
        WindowCD = true;

        if (CanSpawn == true)
        {
            // The float Random.Range includes both ends, and each unit slice maps to one room: 2.7
            // falls in (2, 3] and gives 3, while 0 or exactly 1 gives 1.
            windowroomfloat = Random.Range(0f, 5f);

            if (windowroomfloat <= 1)
            {
                windowroomint = 1;
            }
            if (windowroomfloat > 1 && windowroomfloat <= 2)
            {
                windowroomint = 2;
            }
            if (windowroomfloat > 2 && windowroomfloat <= 3)
            {
                windowroomint = 3;
            }
            if (windowroomfloat > 3 && windowroomfloat <= 4)
            {
                windowroomint = 4;
            }
            if (windowroomfloat > 4 && windowroomfloat <= 5)
            {
                windowroomint = 5;
            }
        }

        // The chosen room stays armed for these 60 s; clearing WindowCD lets Update reset the
        // windows and roll again.
        yield return new WaitForSeconds(60.0f);
        WindowCD = false;
        StopCoroutine("WindowSixtySecondLoop");
    }

    /// <summary>
    /// A second 1.5 s delay, so the jumpscare comes about 3 s after the first match, provided the
    /// match still held at the 1.5 s recheck.
    /// </summary>
    IEnumerator WaitForJump()
    {
        yield return new WaitForSeconds(1.5f);
        JCamera.SetActive(true);
        WindowJAnim.SetBool("WJumpscare", true);
        StartCoroutine("SceneReset");
        StopCoroutine("WaitForJump");
    }

    IEnumerator SceneReset()
    {
        // Lets the jumpscare run for 8 s, then frees the cursor and loads the scene at build index
        // 0.
        yield return new WaitForSeconds(8.0f);
        Cursor.lockState = CursorLockMode.None;
        SceneManager.LoadScene(0);
        StopCoroutine("SceneReset");
    }

    /// <summary>
    /// Rechecks the room match 1.5 s after the break; if the player left or the roll changed,
    /// nothing follows. Each matching instance starts its own WaitForJump.
    /// </summary>
    IEnumerator CooldownWait()
    {
        yield return new WaitForSeconds(1.5f);

        if (playerroomlocation == 1 && windowroomint == 5)
        {
            kitchenbrokenwindow.SetActive(true);
            kitchensolidwindow.SetActive(false);

            StartCoroutine("WaitForJump");
        }
        if (playerroomlocation == 2 && windowroomint == 4)
        {
            hallwaybrokenwindow.SetActive(true);
            hallwaysolidwindow.SetActive(false);

            StartCoroutine("WaitForJump");
        }
        if (playerroomlocation == 3 && windowroomint == 3)
        {
            erbrokenwindow.SetActive(true);
            ersolidwindow.SetActive(false);

            StartCoroutine("WaitForJump");
        }
        if (playerroomlocation == 4 && windowroomint == 1)
        {
            br1brokenwindow.SetActive(true);
            br1solidwindow.SetActive(false);

            StartCoroutine("WaitForJump");
        }
        if (playerroomlocation == 5 && windowroomint == 2)
        {
            br2brokenwindow.SetActive(true);
            br2solidwindow.SetActive(false);

            StartCoroutine("WaitForJump");
        }
    }
}
