/*
 * Moves a vent creature along a fixed loop of fourteen legs between eight checkpoint transforms.
 * VentMovementTemp holds the current leg. Each tick, the coroutine sets the parent's rotation for
 * that leg, steps the rigidbody toward the leg's checkpoint, and advances once the parent is close
 * enough; leg 14 wraps back to 1. The route runs vcp1, vcp2, vcp3, vcp4, back to vcp3, then vcp5,
 * vcp6, vcp7, back to vcp6 and vcp5, out to vcp8, back to vcp5, then vcp3 and vcp2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ventor : MonoBehaviour
{
    public Transform VentorParent;
    public Transform VentorT;
    public Transform VentorFront;
    /// <summary>
    /// Moved only through MovePosition, using positions stepped from VentorFront.
    /// </summary>
    public Rigidbody ventorrb;
    bool UpdateCD;
    /// <summary>
    /// Current leg, 1 to 14; a value outside that range matches no block, so nothing here moves the
    /// creature.
    /// </summary>
    public int VentMovementTemp = 1;
    public Transform vcp1;
    public Transform vcp2;
    public Transform vcp3;
    public Transform vcp4;
    public Transform vcp5;
    public Transform vcp6;
    public Transform vcp7;
    public Transform vcp8;

    bool update2cd;

    // Update is called once per frame
    void Update()
    {
        // Starting only while update2cd is clear keeps a single step in flight. The step waits
        // 0.01 seconds first and resumes after Update, so steps run at most every second frame and
        // speed follows frame rate: 0.2 per step at 30 steps a second is 6 units a second.
        if (!update2cd)
        {
            StartCoroutine("Update2");
        }
        
    }

    IEnumerator Update2()
    {

        update2cd = true;
        yield return new WaitForSeconds(0.01f);

        // The legs are separate ifs, not else-ifs, so when a leg finishes, the next leg's block
        // runs in the same tick and applies its own rotation and MovePosition.
        if (VentMovementTemp == 1)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(3, 180, 0);

            //Movement stuff
            // The movement steps from VentorFront's position, but arrival is measured from
            // VentorParent. Both must stay close together, or a state may never reach its arrival
            // distance.
            Vector3 newPos1 = Vector3.MoveTowards(VentorFront.position, vcp1.position, 0.2f);
            // With front and parent together, a checkpoint 5 units away comes within the 1-unit
            // radius after 20 steps of 0.2.
            ventorrb.MovePosition(newPos1);

            if (Vector3.Distance(VentorParent.transform.position, vcp1.transform.position) <= 1f)
            {
                VentMovementTemp = 2;
            }
        }
        if (VentMovementTemp == 2)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(3, 0, 0);

            //Movement stuff
            Vector3 newPos2 = Vector3.MoveTowards(VentorFront.position, vcp2.position, 0.2f);
            ventorrb.MovePosition(newPos2);

            if (Vector3.Distance(VentorParent.transform.position, vcp2.transform.position) <= 1f)
            {
                VentMovementTemp = 3;
            }

        }
        if (VentMovementTemp == 3)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(3, 90, 0);

            //Movement stuff
            Vector3 newPos3 = Vector3.MoveTowards(VentorFront.position, vcp3.position, 0.2f);
            ventorrb.MovePosition(newPos3);

            if (Vector3.Distance(VentorParent.transform.position, vcp3.transform.position) <= 1f)
            {
                VentMovementTemp = 4;
            }

        }
        if (VentMovementTemp == 4)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(3, 180, 0);

            //Movement stuff
            Vector3 newPos4 = Vector3.MoveTowards(VentorFront.position, vcp4.position, 0.2f);
            ventorrb.MovePosition(newPos4);

            if (Vector3.Distance(VentorParent.transform.position, vcp4.transform.position) <= 1f)
            {
                VentMovementTemp = 5;
            }

        }
        // Leg 5 heads back to vcp3, retracing leg 4, before the vertical leg toward vcp5.
        if (VentMovementTemp == 5)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(3, 0, 0);

            //Movement stuff
            Vector3 newPos5 = Vector3.MoveTowards(VentorFront.position, vcp3.position, 0.2f);
            ventorrb.MovePosition(newPos5);

            if (Vector3.Distance(VentorParent.transform.position, vcp3.transform.position) <= 1f)
            {
                VentMovementTemp = 6;
            }

        }


        if (VentMovementTemp == 6)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(270, 180, 0);

            //Movement stuff
            // This vertical stretch (pitch 270) uses a smaller step and a 0.5 arrival radius.
            Vector3 newPos6 = Vector3.MoveTowards(VentorFront.position, vcp5.position, 0.05f);
            ventorrb.MovePosition(newPos6);

            if (Vector3.Distance(VentorParent.transform.position, vcp5.transform.position) <= 0.5f)
            {
                VentMovementTemp = 7;
            }
        }



        // After the vertical leg, legs 7 to 12 shuttle among vcp5, vcp6, vcp7 and vcp8 before the
        // return trip.
        if (VentMovementTemp == 7)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(3, 270, 0);

            //Movement stuff
            Vector3 newPos7 = Vector3.MoveTowards(VentorFront.position, vcp6.position, 0.2f);
            ventorrb.MovePosition(newPos7);

            if (Vector3.Distance(VentorParent.transform.position, vcp6.transform.position) <= 1f)
            {
                VentMovementTemp = 8;
            }
        }

        // This leg steps only 0.05 but keeps the 1-unit arrival radius.
        if (VentMovementTemp == 8)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(3, 180, 0);

            //Movement stuff
            Vector3 newPos8 = Vector3.MoveTowards(VentorFront.position, vcp7.position, 0.05f);
            ventorrb.MovePosition(newPos8);

            if (Vector3.Distance(VentorParent.transform.position, vcp7.transform.position) <= 1f)
            {
                VentMovementTemp = 9;
            }
        }

        // Legs 9 and 13 use a middle step size of 0.1.
        if (VentMovementTemp == 9)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(3, 0, 0);

            //Movement stuff
            Vector3 newPos9 = Vector3.MoveTowards(VentorFront.position, vcp6.position, 0.1f);
            ventorrb.MovePosition(newPos9);

            if (Vector3.Distance(VentorParent.transform.position, vcp6.transform.position) <= 1f)
            {
                VentMovementTemp = 10;
            }
        }

        if (VentMovementTemp == 10)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(3, 90, 0);

            //Movement stuff
            Vector3 newPos10 = Vector3.MoveTowards(VentorFront.position, vcp5.position, 0.2f);
            ventorrb.MovePosition(newPos10);

            if (Vector3.Distance(VentorParent.transform.position, vcp5.transform.position) <= 1f)
            {
                VentMovementTemp = 11;
            }
        }

        // Leg 11 is the only leg that targets vcp8.
        if (VentMovementTemp == 11)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(3, 180, 0);

            //Movement stuff
            Vector3 newPos11 = Vector3.MoveTowards(VentorFront.position, vcp8.position, 0.2f);
            ventorrb.MovePosition(newPos11);

            if (Vector3.Distance(VentorParent.transform.position, vcp8.transform.position) <= 1f)
            {
                VentMovementTemp = 12;
            }
        }

        if (VentMovementTemp == 12)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(3, 0, 0);

            //Movement stuff
            Vector3 newPos12 = Vector3.MoveTowards(VentorFront.position, vcp5.position, 0.2f);
            ventorrb.MovePosition(newPos12);

            if (Vector3.Distance(VentorParent.transform.position, vcp5.transform.position) <= 1f)
            {
                VentMovementTemp = 13;
            }
        }

        // Pitch 90 turns the body vertical again, opposite to leg 6's pitch 270, for the run from
        // vcp5 back to vcp3.
        if (VentMovementTemp == 13)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(90, 0, 0);

            //Movement stuff
            Vector3 newPos13 = Vector3.MoveTowards(VentorFront.position, vcp3.position, 0.1f);
            ventorrb.MovePosition(newPos13);

            if (Vector3.Distance(VentorParent.transform.position, vcp3.transform.position) <= 1f)
            {
                VentMovementTemp = 14;
            }
        }

        if (VentMovementTemp == 14)
        {
            //rotation stuff
            VentorParent.transform.localRotation = Quaternion.Euler(3, 270, 0);

            //Movement stuff
            Vector3 newPos14 = Vector3.MoveTowards(VentorFront.position, vcp2.position, 0.2f);
            ventorrb.MovePosition(newPos14);

            if (Vector3.Distance(VentorParent.transform.position, vcp2.transform.position) <= 1f)
            {
                // Returning to 1 closes the loop, and the next tick heads for vcp1 again.
                VentMovementTemp = 1;
            }
        }


        // Clearing the flag lets the next Update start a fresh step.
        update2cd = false;
        StopCoroutine("Update2");
    }
}
