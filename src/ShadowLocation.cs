/*
 * Tracks which room the player is in and keeps a shadow one room behind them, firing a jumpscare
 * when the two meet. Each frame, Update tests a fixed sphere against each room's layer mask to
 * number the player's room. A coroutine copies that number into playerroomlocation2 every two
 * seconds, and whenever the player has left that snapshot room the shadow is put there. A match
 * latches Jumpscare, which shows the jumpscare camera and animation and reloads the first scene
 * after eight seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShadowLocation : MonoBehaviour
{
    public int playerroomlocation; 
    public int playerroomlocation2;
    public int shadowroomlocation;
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
    public GameObject JumpscareE;
    public bool shadowCooldown;
    public bool Jumpscare;
    public Animator JumpscareS;
    public GameObject JCamera;

    // Start is called before the first frame update
    void Start()
    {
        JumpscareS = JumpscareE.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        // The checks run in order and each hit overwrites the last, so if the sphere touches
        // several rooms the later check wins (lowerVentMask3 gives 17). If it touches none, the
        // previous number is kept.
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

        // The room checks only ever assign 1 to 17, so while shadowroomlocation holds 0 it cannot
        // match a player already found in a room. This test runs before the shadow update below,
        // so a match created this frame is seen on the next frame.
        if (shadowroomlocation == playerroomlocation)
        {
            Jumpscare = true;
        }

        if (!shadowCooldown)
        {
            StartCoroutine("ShadowOneSecondLoop");
        }
        // Example: the snapshot is 3 and the player walks to 4, so the shadow becomes 3; if the
        // player goes back to 3 before the next snapshot, the test above matches. While the player
        // stays in one room after a snapshot, the shadow does not move.
        if (playerroomlocation != playerroomlocation2)
        {
            shadowroomlocation = playerroomlocation2;
        }

        if (Jumpscare)
        {
            JCamera.SetActive(true);
            JumpscareS.SetBool("SJumpscare", true);

            StartCoroutine("SceneReset");
        }
    }

    IEnumerator ShadowOneSecondLoop()
    {
        shadowCooldown = true;
        yield return new WaitForSeconds(2f);
        playerroomlocation2 = playerroomlocation;

        shadowCooldown = false;
        StopCoroutine("ShadowOneSecondLoop");
    }





    IEnumerator SceneReset()
    {
        yield return new WaitForSeconds(8f);
        Cursor.lockState = CursorLockMode.None;
        SceneManager.LoadScene(0);

        StopCoroutine("SceneReset");
    }
}
