/*
 * Moves one patrolling character along fixed waypoints with a two-level state machine and drives
 * the door Animators it passes. Update starts the Update2 coroutine whenever none is pending. Each
 * Update2 run does one movement step: patrolmovement picks the route, and that route's counter
 * picks the current leg. A leg moves the rigidbody a fixed distance toward one waypoint and
 * advances once within 3 units of it. At pcp13 and pcp3, overlap tests around RoomCheck choose the
 * next route; inside a room the patrol idles until RoomWait advances the counter, while
 * DoorOpenLoop and DoorCloseLoop share the DoorOpenCD flag as a door cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every Transform, GameObject and Rigidbody reference is used without a null check, so each must
/// be assigned in the Inspector; a missing one throws in Start or on the first step that reads it.
/// </summary>
public class PatrolScript : MonoBehaviour
{
    /// <summary>
    /// Route selector: 0 walks the corridor forward from pcp5 to pcp13 and 7 walks it back from
    /// pcp13 to pcp3. Values 1 to 3 are room routes chosen at pcp3 that hand back to 0, and 4 to 6
    /// are room routes chosen at pcp13 that hand back to 7. Any other value matches no block, so
    /// each step then does nothing.
    /// </summary>
    public int patrolmovement;
    public bool DoorCloseCD;
    /// <summary>
    /// Cooldown for door opening, true from the moment a door is opened until three seconds later
    /// (one second in DoorOpenLoop plus two in DoorCloseLoop). While it is true, every door-opening
    /// branch is skipped, so at most one open starts per window.
    /// </summary>
    public bool DoorOpenCD;
    /// <summary>
    /// Set while an Update2 run is waiting or stepping, so Update never has two runs in flight;
    /// cleared only at the very end of a run so the next Update can start another.
    /// </summary>
    private bool update2cd;

    /// <summary>
    /// Its local rotation is set on every leg, and its world position is what each arrival check
    /// measures. Movement itself goes through patrolrb, so legs only finish if this transform moves
    /// with that rigidbody.
    /// </summary>
    public Transform patrolp;
    /// <summary>
    /// Start fetches the Animator from this object; the room routes set its IsIdle flag while
    /// waiting and clear it when leaving.
    /// </summary>
    public GameObject patrolw;
    /// <summary>
    /// Deactivated on each step of a room's idle leg and reactivated on each step of its leave leg;
    /// the corridor routes never touch it.
    /// </summary>
    public GameObject patrolfootsteps;
    /// <summary>
    /// Waypoints. The b variants (pcp2b, pcp4b, pcp6b, pcp14b, pcp16b, pcp17b) are the inner points
    /// where a room route idles, and the unsuffixed point before each is where it walks back to
    /// after the wait. pcp13 and pcp3 are the two points where a new route is chosen.
    /// </summary>
    public Transform pcp1;
    public Transform pcp2;
    public Transform pcp2b;
    public Transform pcp3;
    public Transform pcp4;
    public Transform pcp4b;
    public Transform pcp5;
    public Transform pcp6;
    public Transform pcp6b;
    public Transform pcp7;
    public Transform pcp8;
    public Transform pcp9;
    public Transform pcp10;
    public Transform pcp11;
    public Transform pcp12;
    public Transform pcp13;
    public Transform pcp14;
    public Transform pcp14b;
    public Transform pcp15;
    public Transform pcp16;
    public Transform pcp16b;
    public Transform pcp17;
    public Transform pcp17b;
    /// <summary>
    /// Only used in Start, where each door's Animator is copied into the matching field ending in
    /// A; later code talks to those Animators only.
    /// </summary>
    public Transform lRDoor;
    public Transform eRDoor;
    public Transform ldryRmDoor;
    public Transform rR1Door;
    public Transform rR2Door;
    public Transform bR1Door;
    public Transform bR2Door;
    /// <summary>
    /// Centre of the 2-unit overlap spheres tested against the room masks at pcp13 and pcp3;
    /// whichever mask has a collider there decides which room route comes next.
    /// </summary>
    public Transform RoomCheck;
    /// <summary>
    /// Each step reads this rigidbody's position as the start point and moves it with MovePosition,
    /// at most 0.25 units (0.2 on some legs) toward the leg's waypoint.
    /// </summary>
    public Rigidbody patrolrb;
    /// <summary>
    /// These door Animator fields, and patrolanimator below, are overwritten in Start by
    /// GetComponent, so anything assigned to them in the Inspector is replaced.
    /// </summary>
    public Animator lRDoorA;
    public Animator eRDoorA;
    public Animator ldryRmDoorA;
    public Animator rR1DoorA;
    public Animator rR2DoorA;
    public Animator bR1DoorA;
    public Animator bR2DoorA;
    public Animator patrolanimator;
    /// <summary>
    /// rr2Mask, br1Mask and br2Mask are tested at pcp13 and select routes 6, 5 and 4; erMask,
    /// ldryRmMask and rr1Mask are tested at pcp3 and select routes 1, 2 and 3.
    /// </summary>
    public LayerMask rr2Mask;
    public LayerMask br1Mask;
    public LayerMask br2Mask;
    public LayerMask erMask;
    public LayerMask ldryRmMask;
    public LayerMask rr1Mask;

    /// <summary>
    /// Leg counters: defpatrolmovement for route 0, rdefpatrolmovement for route 7, and one- to
    /// six- for routes 1 to 6. Each counts up as waypoints are reached and is set back to 1 when
    /// its route hands over, so re-entering a route starts at its first leg. As public serialized
    /// fields, the initializers are only defaults and Inspector values take precedence.
    /// </summary>
    public int defpatrolmovement = 1;
    public int rdefpatrolmovement = 1;
    public int onepatrolmovement = 1;
    public int twopatrolmovement = 1;
    public int threepatrolmovement = 1;
    public int fourpatrolmovement = 1;
    public int fivepatrolmovement = 1;
    public int sixpatrolmovement = 1;

    /// <summary>
    /// Caches the Animators before any step needs them; Unity runs Start before the first Update,
    /// so Update2 never sees these fields unset by this method.
    /// </summary>
    private void Start()
    {
        lRDoorA = lRDoor.transform.GetComponent<Animator>();
        eRDoorA = eRDoor.transform.GetComponent<Animator>();
        ldryRmDoorA = ldryRmDoor.transform.GetComponent<Animator>();
        rR1DoorA = rR1Door.transform.GetComponent<Animator>();
        rR2DoorA = rR2Door.transform.GetComponent<Animator>();
        bR1DoorA = bR1Door.transform.GetComponent<Animator>();
        bR2DoorA = bR2Door.transform.GetComponent<Animator>();
        patrolanimator = patrolw.GetComponent<Animator>();
    }

    /// <summary>
    /// Because Update2 waits at least 0.01 s and clears its flag only after stepping, at most one
    /// step happens per frame. Each step moves a fixed distance, so walking speed follows the step
    /// rate: 0.25 units a step at 30 steps a second is 7.5 units a second.
    /// </summary>
    private void Update()
    {
        if (!update2cd)
        {
            StartCoroutine("Update2");
        }
    }

    /// <summary>
    /// Closes all seven doors, not just the one that was opened, then keeps DoorOpenCD set for two
    /// more seconds before the next open is allowed. It is only started from DoorOpenLoop, one
    /// second after an open.
    /// </summary>
    private IEnumerator DoorCloseLoop()
    {
        lRDoorA.SetBool("Opened", false);
        eRDoorA.SetBool("Opened", false);
        ldryRmDoorA.SetBool("Opened", false);
        rR1DoorA.SetBool("Opened", false);
        rR2DoorA.SetBool("Opened", false);
        bR1DoorA.SetBool("Opened", false);
        bR2DoorA.SetBool("Opened", false);
        yield return new WaitForSeconds(2f);
        DoorOpenCD = false;
        StopCoroutine("DoorCloseLoop");
    }

    /// <summary>
    /// Unity runs a started coroutine up to its first yield at once, so DoorOpenCD is already true
    /// when the caller's StartCoroutine returns and the next step's door check sees it. Example: a
    /// door opened at t=0 is closed with all others at t=1, the cooldown clears at t=3, and a leg
    /// still requesting its door reopens it on the next step.
    /// </summary>
    private IEnumerator DoorOpenLoop()
    {
        DoorOpenCD = true;
        yield return new WaitForSeconds(1f);
        StartCoroutine("DoorCloseLoop");
        StopCoroutine("DoorOpenLoop");
    }

    /// <summary>
    /// Started from a room route's idle leg; after ten seconds it moves the current route's counter
    /// to its leave leg. Route 4 reaches its inner point in two legs instead of three, so it idles
    /// at 3 and leaves at 4, while routes 1, 2, 3, 5 and 6 idle at 4 and leave at 5.
    /// </summary>
    private IEnumerator RoomWait()
    {
        yield return new WaitForSeconds(10);
        // patrolmovement is read when the wait ends, not when it began; values 0 and 7 match no
        // branch, so a wait ending while the patrol is on the corridor changes nothing.
        if (patrolmovement == 1)
        {
            onepatrolmovement = 5;
        }
        if (patrolmovement == 2)
        {
            twopatrolmovement = 5;
        }
        if (patrolmovement == 3)
        {
            threepatrolmovement = 5;
        }
        if (patrolmovement == 4)
        {
            fourpatrolmovement = 4;
        }
        if (patrolmovement == 5)
        {
            fivepatrolmovement = 5;
        }
        if (patrolmovement == 6)
        {
            sixpatrolmovement = 5;
        }
        StopCoroutine("RoomWait");
    }

    /// <summary>
    /// Performs one movement step. The route blocks and the leg blocks inside them are separate
    /// ifs, not else-ifs. So when a leg ends, the next leg, and a route handed over to a block
    /// written further down, also runs in the same step: reaching pcp5 on route 0 sets leg 2 and
    /// moves another 0.25 toward pcp7 at once. A handover to a block written earlier (routes 1 to 3
    /// back to 0, routes 4 to 6 back to 7, route 7 back to 0) takes effect on the next step.
    /// </summary>
    private IEnumerator Update2()
    {
        update2cd = true;
        // No movement happens in the frame a run starts; the step runs after this wait, on a later
        // frame.
        yield return new WaitForSeconds(0.01f);
        // Route 0 walks pcp5, pcp7, pcp8, pcp9, pcp10, pcp11 and pcp12 and ends at pcp13. It never
        // targets pcp3, so a walk starting from the pcp3 hub heads straight for pcp5.
        if (patrolmovement == 0)
        {
            if (defpatrolmovement == 1)
            {
                // Each leg sets a fixed facing (3 degrees of x tilt plus a per-leg yaw) rather
                // than turning toward its target, so these yaw values must match how the waypoints
                // are laid out in the scene.
                patrolp.transform.localRotation = Quaternion.Euler(3f, 0f, 0f);
                // MoveTowards never steps past its target. Because a leg ends within 3 units of
                // its waypoint, the patrol switches to the next leg about 3 units short of each
                // point.
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp5.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp5.transform.position) <= 3f)
                {
                    defpatrolmovement = 2;
                }
            }
            if (defpatrolmovement == 2)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 0f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp7.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp7.transform.position) <= 3f)
                {
                    defpatrolmovement = 3;
                }
                // Requested on every step of this leg, not once. While the cooldown is clear, the
                // lR door is set open and the cooldown starts, so on a long leg the door is open
                // for one second out of roughly every three.
                if (!DoorOpenCD)
                {
                    lRDoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            if (defpatrolmovement == 3)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -10f, 0f);
                // This leg moves 0.2 units a step instead of 0.25, so it is a fifth slower.
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp8.position, 0.2f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp8.transform.position) <= 3f)
                {
                    defpatrolmovement = 4;
                }
            }
            if (defpatrolmovement == 4)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -55f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp9.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp9.transform.position) <= 3f)
                {
                    defpatrolmovement = 5;
                }
            }
            if (defpatrolmovement == 5)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp10.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp10.transform.position) <= 3f)
                {
                    defpatrolmovement = 6;
                }
            }
            if (defpatrolmovement == 6)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 180f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp11.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp11.transform.position) <= 3f)
                {
                    defpatrolmovement = 7;
                }
            }
            if (defpatrolmovement == 7)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp12.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp12.transform.position) <= 3f)
                {
                    defpatrolmovement = 8;
                }
            }
            if (defpatrolmovement == 8)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 180f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp13.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                // At pcp13 the three overlap tests are independent ifs, so if more than one mask
                // is hit the last match wins: br2Mask beats br1Mask beats rr2Mask, giving route 4.
                // Every branch sets defpatrolmovement back to 1, so the next forward walk starts
                // with the pcp5 leg.
                if (Vector3.Distance(patrolp.transform.position, pcp13.transform.position) <= 3f)
                {
                    if (Physics.CheckSphere(RoomCheck.position, 2f, rr2Mask))
                    {
                        patrolmovement = 6;
                        fourpatrolmovement = 1;
                        defpatrolmovement = 1;
                    }
                    if (Physics.CheckSphere(RoomCheck.position, 2f, br1Mask))
                    {
                        patrolmovement = 5;
                        fivepatrolmovement = 1;
                        defpatrolmovement = 1;
                    }
                    if (Physics.CheckSphere(RoomCheck.position, 2f, br2Mask))
                    {
                        patrolmovement = 4;
                        sixpatrolmovement = 1;
                        defpatrolmovement = 1;
                    }
                    // The fallback to the return corridor applies only when none of the three
                    // masks is hit. It repeats all three tests instead of using an else; nothing
                    // between them moves a collider, so the results agree with the tests above.
                    if (!Physics.CheckSphere(RoomCheck.position, 2f, rr2Mask) && !Physics.CheckSphere(RoomCheck.position, 2f, br1Mask) && !Physics.CheckSphere(RoomCheck.position, 2f, br2Mask))
                    {
                        patrolmovement = 7;
                        rdefpatrolmovement = 1;
                        defpatrolmovement = 1;
                    }
                }
            }
        }
        // Route 7 walks the corridor back from pcp13: pcp12, pcp11, pcp10, pcp9, pcp8, pcp7, pcp5,
        // then pcp3. It is entered from route 0's fallback or from routes 4 to 6, and its first
        // leg turns back toward pcp12.
        if (patrolmovement == 7)
        {
            if (rdefpatrolmovement == 1)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 0f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp12.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp12.transform.position) <= 3f)
                {
                    rdefpatrolmovement = 2;
                }
            }
            if (rdefpatrolmovement == 2)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp11.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp11.transform.position) <= 3f)
                {
                    rdefpatrolmovement = 3;
                }
            }
            if (rdefpatrolmovement == 3)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 0f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp10.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp10.transform.position) <= 3f)
                {
                    rdefpatrolmovement = 4;
                }
            }
            if (rdefpatrolmovement == 4)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp9.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp9.transform.position) <= 3f)
                {
                    rdefpatrolmovement = 5;
                }
            }
            if (rdefpatrolmovement == 5)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 145f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp8.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp8.transform.position) <= 3f)
                {
                    rdefpatrolmovement = 6;
                }
                // The same per-step open request as the forward pcp7 leg, for the lR door, here
                // made while heading to pcp8.
                if (!DoorOpenCD)
                {
                    lRDoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            if (rdefpatrolmovement == 6)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 190f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp7.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp7.transform.position) <= 3f)
                {
                    rdefpatrolmovement = 7;
                }
            }
            if (rdefpatrolmovement == 7)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 180f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp5.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp5.transform.position) <= 3f)
                {
                    rdefpatrolmovement = 8;
                }
            }
            if (rdefpatrolmovement == 8)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 180f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp3.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                // The pcp3 hub works like the pcp13 one with erMask, ldryRmMask and rr1Mask: when
                // several are hit rr1Mask wins with route 3, and with no hit the patrol goes back
                // to route 0.
                if (Vector3.Distance(patrolp.transform.position, pcp3.transform.position) <= 3f)
                {
                    if (Physics.CheckSphere(RoomCheck.position, 2f, erMask))
                    {
                        patrolmovement = 1;
                        onepatrolmovement = 1;
                        rdefpatrolmovement = 1;
                    }
                    if (Physics.CheckSphere(RoomCheck.position, 2f, ldryRmMask))
                    {
                        patrolmovement = 2;
                        twopatrolmovement = 1;
                        rdefpatrolmovement = 1;
                    }
                    if (Physics.CheckSphere(RoomCheck.position, 2f, rr1Mask))
                    {
                        patrolmovement = 3;
                        threepatrolmovement = 1;
                        rdefpatrolmovement = 1;
                    }
                    if (!Physics.CheckSphere(RoomCheck.position, 2f, erMask) && !Physics.CheckSphere(RoomCheck.position, 2f, ldryRmMask) && !Physics.CheckSphere(RoomCheck.position, 2f, rr1Mask))
                    {
                        patrolmovement = 0;
                        defpatrolmovement = 1;
                        rdefpatrolmovement = 1;
                    }
                }
            }
        }
        // Room routes follow one pattern. The patrol walks in through the door-side point to the
        // inner b point and idles until RoomWait moves the counter on. It then walks back to the
        // door-side point, rejoins the corridor at a hub, and hands over. Route 1 first heads to
        // pcp1 from the pcp3 hub.
        if (patrolmovement == 1)
        {
            if (onepatrolmovement == 1)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 180f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp1.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp1.transform.position) <= 3f)
                {
                    onepatrolmovement = 2;
                }
            }
            if (onepatrolmovement == 2)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp2.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp2.transform.position) <= 3f)
                {
                    onepatrolmovement = 3;
                }
                // On the way in the door request has no distance limit, so the eR door can open
                // from the first step of this leg.
                if (!DoorOpenCD)
                {
                    eRDoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            if (onepatrolmovement == 3)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp2b.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp2b.transform.position) <= 3f)
                {
                    onepatrolmovement = 4;
                }
            }
            // Nothing moves the rigidbody here, and the counter only leaves 4 when RoomWait sets
            // it to 5; until then the idle animation is on and footsteps are off.
            if (onepatrolmovement == 4)
            {
                patrolanimator.SetBool("IsIdle", true);
                patrolfootsteps.SetActive(false);
                StartCoroutine("RoomWait");
            }
            // IsIdle is cleared and footsteps re-enabled on every step of this leg, not just the
            // first.
            if (onepatrolmovement == 5)
            {
                patrolanimator.SetBool("IsIdle", false);
                patrolfootsteps.SetActive(true);
                patrolp.transform.localRotation = Quaternion.Euler(3f, 90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp2.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp2.transform.position) <= 3f)
                {
                    onepatrolmovement = 6;
                }
                // On the way out the door is only requested while patrolp is still within 3 units
                // of pcp2b, the point where the wait happened.
                if (Vector3.Distance(patrolp.transform.position, pcp2b.transform.position) <= 3f && !DoorOpenCD)
                {
                    eRDoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            // Back at pcp3 this route hands straight to route 0 with no hub test, and resets its
            // own counter so a later visit starts from pcp1.
            if (onepatrolmovement == 6)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 0f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp3.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp3.transform.position) <= 3f)
                {
                    patrolmovement = 0;
                    onepatrolmovement = 1;
                }
            }
        }
        // Route 2 uses the ldryRm door: pcp3 to pcp4, then inside to pcp4b. It leaves at 0.2 units
        // a step and returns to pcp3.
        if (patrolmovement == 2)
        {
            if (twopatrolmovement == 1)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp3.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp3.transform.position) <= 3f)
                {
                    twopatrolmovement = 2;
                }
            }
            if (twopatrolmovement == 2)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp4.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp4.transform.position) <= 3f)
                {
                    twopatrolmovement = 3;
                }
                if (!DoorOpenCD)
                {
                    ldryRmDoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            if (twopatrolmovement == 3)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp4b.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp4b.transform.position) <= 3f)
                {
                    twopatrolmovement = 4;
                }
            }
            if (twopatrolmovement == 4)
            {
                patrolanimator.SetBool("IsIdle", true);
                patrolfootsteps.SetActive(false);
                StartCoroutine("RoomWait");
            }
            // Leave leg at the slower 0.2 units a step; the door request again depends on being
            // within 3 units of pcp4b.
            if (twopatrolmovement == 5)
            {
                patrolanimator.SetBool("IsIdle", false);
                patrolfootsteps.SetActive(true);
                patrolp.transform.localRotation = Quaternion.Euler(3f, 90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp4.position, 0.2f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp4.transform.position) <= 3f)
                {
                    twopatrolmovement = 6;
                }
                if (Vector3.Distance(patrolp.transform.position, pcp4b.transform.position) <= 3f && !DoorOpenCD)
                {
                    ldryRmDoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            // On reaching pcp3 the route hands over to route 0, which runs from the next step
            // because its block is written earlier.
            if (twopatrolmovement == 6)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp3.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp3.transform.position) <= 3f)
                {
                    patrolmovement = 0;
                    twopatrolmovement = 1;
                }
            }
        }
        // Route 3 starts by heading to pcp5, then uses the rR1 door on the way to pcp6 and idles
        // at pcp6b. It ends at pcp3 on a 160-degree yaw.
        if (patrolmovement == 3)
        {
            if (threepatrolmovement == 1)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 0f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp5.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp5.transform.position) <= 3f)
                {
                    threepatrolmovement = 2;
                }
            }
            if (threepatrolmovement == 2)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp6.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp6.transform.position) <= 3f)
                {
                    threepatrolmovement = 3;
                }
                if (!DoorOpenCD)
                {
                    rR1DoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            if (threepatrolmovement == 3)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp6b.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp6b.transform.position) <= 3f)
                {
                    threepatrolmovement = 4;
                }
            }
            if (threepatrolmovement == 4)
            {
                patrolanimator.SetBool("IsIdle", true);
                patrolfootsteps.SetActive(false);
                StartCoroutine("RoomWait");
            }
            if (threepatrolmovement == 5)
            {
                patrolanimator.SetBool("IsIdle", false);
                patrolfootsteps.SetActive(true);
                patrolp.transform.localRotation = Quaternion.Euler(3f, 90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp6.position, 0.2f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp6.transform.position) <= 3f)
                {
                    threepatrolmovement = 6;
                }
                if (Vector3.Distance(patrolp.transform.position, pcp6b.transform.position) <= 3f && !DoorOpenCD)
                {
                    rR1DoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            if (threepatrolmovement == 6)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 160f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp3.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp3.transform.position) <= 3f)
                {
                    patrolmovement = 0;
                    threepatrolmovement = 1;
                }
            }
        }
        // Route 4 has no lead-in leg: its first leg already heads for pcp14 and requests the bR2
        // door. That makes 3 its idle leg and 4 its leave leg, which is the value RoomWait sets
        // for this route.
        if (patrolmovement == 4)
        {
            if (fourpatrolmovement == 1)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp14.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp14.transform.position) <= 3f)
                {
                    fourpatrolmovement = 2;
                }
                if (!DoorOpenCD)
                {
                    bR2DoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            if (fourpatrolmovement == 2)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp14b.position, 0.2f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp14b.transform.position) <= 3f)
                {
                    fourpatrolmovement = 3;
                }
            }
            // Idle leg for route 4; as in the other rooms the counter stays here until RoomWait
            // sets it to 4.
            if (fourpatrolmovement == 3)
            {
                patrolanimator.SetBool("IsIdle", true);
                patrolfootsteps.SetActive(false);
                StartCoroutine("RoomWait");
            }
            if (fourpatrolmovement == 4)
            {
                patrolanimator.SetBool("IsIdle", false);
                patrolfootsteps.SetActive(true);
                patrolp.transform.localRotation = Quaternion.Euler(3f, 90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp14.position, 0.2f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp14.transform.position) <= 3f)
                {
                    fourpatrolmovement = 5;
                }
                if (Vector3.Distance(patrolp.transform.position, pcp14b.transform.position) <= 3f && !DoorOpenCD)
                {
                    bR2DoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            if (fourpatrolmovement == 5)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp13.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp13.transform.position) <= 3f)
                {
                    // Rooms on the pcp13 side hand over to the return corridor rather than to
                    // route 0, so after one of them the patrol always walks back toward pcp3.
                    patrolmovement = 7;
                    fourpatrolmovement = 1;
                }
            }
        }
        // Route 5 requests the bR1 door while heading to pcp15, then goes to pcp16 and into pcp16b
        // at 0.2 units a step to idle.
        if (patrolmovement == 5)
        {
            if (fivepatrolmovement == 1)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 180f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp15.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp15.transform.position) <= 3f)
                {
                    fivepatrolmovement = 2;
                }
                if (!DoorOpenCD)
                {
                    bR1DoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            if (fivepatrolmovement == 2)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp16.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp16.transform.position) <= 3f)
                {
                    fivepatrolmovement = 3;
                }
            }
            if (fivepatrolmovement == 3)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, -90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp16b.position, 0.2f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp16b.transform.position) <= 3f)
                {
                    fivepatrolmovement = 4;
                }
            }
            if (fivepatrolmovement == 4)
            {
                patrolanimator.SetBool("IsIdle", true);
                patrolfootsteps.SetActive(false);
                StartCoroutine("RoomWait");
            }
            if (fivepatrolmovement == 5)
            {
                patrolanimator.SetBool("IsIdle", false);
                patrolfootsteps.SetActive(true);
                patrolp.transform.localRotation = Quaternion.Euler(3f, 90f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp16.position, 0.2f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp16.transform.position) <= 3f)
                {
                    fivepatrolmovement = 6;
                }
                if (Vector3.Distance(patrolp.transform.position, pcp16b.transform.position) <= 3f && !DoorOpenCD)
                {
                    bR1DoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            // Returns to pcp13 on a 0-degree yaw and hands over to route 7 from the next step.
            if (fivepatrolmovement == 6)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 0f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp13.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp13.transform.position) <= 3f)
                {
                    patrolmovement = 7;
                    fivepatrolmovement = 1;
                }
            }
        }
        // Route 6 shares pcp15 with route 5 as its first point but requests no door there. The rR2
        // door is requested on the leg to pcp17, and the patrol idles at pcp17b.
        if (patrolmovement == 6)
        {
            if (sixpatrolmovement == 1)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 180f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp15.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp15.transform.position) <= 3f)
                {
                    sixpatrolmovement = 2;
                }
            }
            if (sixpatrolmovement == 2)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 180f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp17.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp17.transform.position) <= 3f)
                {
                    sixpatrolmovement = 3;
                }
                if (!DoorOpenCD)
                {
                    rR2DoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            if (sixpatrolmovement == 3)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 180f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp17b.position, 0.2f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp17b.transform.position) <= 3f)
                {
                    sixpatrolmovement = 4;
                }
            }
            if (sixpatrolmovement == 4)
            {
                patrolanimator.SetBool("IsIdle", true);
                patrolfootsteps.SetActive(false);
                StartCoroutine("RoomWait");
            }
            if (sixpatrolmovement == 5)
            {
                patrolanimator.SetBool("IsIdle", false);
                patrolfootsteps.SetActive(true);
                patrolp.transform.localRotation = Quaternion.Euler(3f, 0f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp17.position, 0.2f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp17.transform.position) <= 3f)
                {
                    sixpatrolmovement = 6;
                }
                if (Vector3.Distance(patrolp.transform.position, pcp17b.transform.position) <= 3f && !DoorOpenCD)
                {
                    rR2DoorA.SetBool("Opened", true);
                    StartCoroutine("DoorOpenLoop");
                }
            }
            // The last leg returns to pcp13, where the counter resets and the patrol moves to the
            // return corridor.
            if (sixpatrolmovement == 6)
            {
                patrolp.transform.localRotation = Quaternion.Euler(3f, 0f, 0f);
                var newPos2v = Vector3.MoveTowards(patrolrb.position, pcp13.position, 0.25f);
                patrolrb.MovePosition(newPos2v);
                if (Vector3.Distance(patrolp.transform.position, pcp13.transform.position) <= 3f)
                {
                    patrolmovement = 7;
                    sixpatrolmovement = 1;
                }
            }
        }
        // The flag is cleared only after the whole step, so if anything above throws, it stays set
        // and Update never starts another run.
        update2cd = false;
        StopCoroutine("Update2");
    }
}
