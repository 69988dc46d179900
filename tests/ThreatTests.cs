using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 15 to 24: the threats that hunt the player. Rooms are trigger boxes on layers of their
/// own; the player is a RoomCheck or a tagged box.
/// </summary>
public class ThreatTests : SceneTest
{
    static readonly Vector3 RoomA = new Vector3(0f, 0f, 0f);
    static readonly Vector3 RoomB = new Vector3(20f, 0f, 0f);
    /// <summary>
    /// z = 500 lies outside both rooms, which are centred on z = 0 and 10 wide.
    /// </summary>
    static readonly Vector3 Nowhere = new Vector3(0f, 0f, 500f);

    /// <summary>
    /// Room A on layer 10, room B on layer 11.
    /// </summary>
    static Transform TwoRooms()
    {
        // The rooms are 20 apart and 10 wide, so they never overlap and a point is in at most one.
        Box(RoomA.x, RoomA.y, RoomA.z, 10f, 10, trigger: true);
        Box(RoomB.x, RoomB.y, RoomB.z, 10f, 11, trigger: true);
        return Make("RoomCheck").transform;
    }

    HunterLocation Hunter(bool hard)
    {
        HunterLocation hunter = Add<HunterLocation>();
        hunter.RoomCheck = TwoRooms();
        hunter.lRMask = 1 << 10;
        hunter.kitchenMask = 1 << 11;
        hunter.HunterE = Make("Hunter");
        hunter.HardObject = Make("HardObject");
        // The hard flag decides whether HardObject starts active.
        hunter.HardObject.SetActive(hard);
        hunter.JCamera = Hidden("JCamera");
        hunter.Jumpscareparent = Add<Animator>("Jumpscare").transform;
        return hunter;
    }

    [Fact]
    public void HunterCatchesAPlayerStillInTheRoomFiftySecondsOn()
    {
        HunterLocation hunter = Hunter(true);
        RunUntil(() => hunter.JCamera.activeSelf, 60f);
        // A player who never leaves room A must not be caught before 50 s, and must be caught by
        // 60 s.
        Assert.True(Time.time >= 50f);
        AssertCaught(hunter.JCamera, hunter.JumpAnimator, "HJumpscare");
    }

    [Theory]
    [InlineData(true, true)]
    [InlineData(false, false)]
    public void HunterSparesAPlayerWhoMovedOnAndDoesNothingWithoutHardObject(bool movesOn, bool hard)
    {
        HunterLocation hunter = Hunter(hard);
        PlayerLoop.Run(5.5f);
        // The move happens 5.5 s in, and the run lasts until 57 s, past the 50 s catch. With hard
        // true the player leaves for room B; with hard false the player stays in room A but
        // HardObject is inactive. Either way no catch may happen.
        hunter.RoomCheck.position = movesOn ? RoomB : RoomA;
        PlayerLoop.Run(51.5f);
        Assert.False(hunter.JCamera.activeSelf);
        Assert.False(hunter.JumpAnimator.GetBool("HJumpscare"));
    }

    [Fact]
    public void ShadowTakesTheRoomLeftAndCatchesAPlayerWhoWalksBack()
    {
        ShadowLocation shadow = Add<ShadowLocation>();
        shadow.RoomCheck = TwoRooms();
        shadow.lRMask = 1 << 10;
        shadow.kitchenMask = 1 << 11;
        shadow.JumpscareE = Make("Shadow");
        shadow.JumpscareE.AddComponent<Animator>();
        shadow.JCamera = Hidden("JCamera");
        PlayerLoop.Run(3f);
        shadow.RoomCheck.position = RoomB;
        PlayerLoop.Run(3f);
        // After the player leaves room A for room B, shadowroomlocation must read 3 and no catch
        // may happen.
        Assert.Equal(3, shadow.shadowroomlocation);
        Assert.False(shadow.JCamera.activeSelf);

        // Walking back into room A must trigger the catch within one frame.
        shadow.RoomCheck.position = RoomA;
        PlayerLoop.Frame(0.02f);
        AssertCaught(shadow.JCamera, shadow.JumpscareS, "SJumpscare");
    }

    static readonly string[] Doors = { "lRDoor", "eRDoor", "ldryRmDoor", "rR1Door", "rR2Door", "bR1Door", "bR2Door" };

    /// <summary>
    /// Waypoints on a line, 10 units apart; room zones rr2, br1, br2, er, ldryRm and rr1 on
    /// layers 10 to 15, far from it.
    /// </summary>
    PatrolScript Patrol()
    {
        PatrolScript patrol = Add<PatrolScript>();
        // The 23 waypoints lie on the x axis at 0, 10, 20 and so on, so pcp3 sits at x = 30. The
        // door transforms are wired the same way at x = 0 to 60.
        Wire(patrol, 10f, "pcp1", "pcp2", "pcp2b", "pcp3", "pcp4", "pcp4b", "pcp5", "pcp6", "pcp6b", "pcp7", "pcp8", "pcp9", "pcp10", "pcp11", "pcp12", "pcp13", "pcp14", "pcp14b", "pcp15", "pcp16", "pcp16b", "pcp17", "pcp17b");
        Wire(patrol, 10f, Doors);
        foreach (string door in Doors)
        {
            ((Transform)typeof(PatrolScript).GetField(door).GetValue(patrol)).gameObject.AddComponent<Animator>();
        }
        patrol.patrolp = patrol.transform;
        patrol.transform.position = patrol.pcp3.position;
        patrol.patrolrb = patrol.gameObject.AddComponent<Rigidbody>();
        patrol.patrolw = Make("PatrolModel");
        patrol.patrolw.AddComponent<Animator>();
        patrol.patrolfootsteps = Make("Footsteps");
        // RoomCheck starts at z = 500, away from every room zone.
        patrol.RoomCheck = Make("RoomCheck", 0f, 0f, 500f).transform;
        (patrol.rr2Mask, patrol.br1Mask, patrol.br2Mask, patrol.erMask, patrol.ldryRmMask, patrol.rr1Mask) = (1 << 10, 1 << 11, 1 << 12, 1 << 13, 1 << 14, 1 << 15);
        for (int layer = 10; layer <= 15; layer++)
        {
            // Each zone is at x = 100 * layer on z = -500; for example, layer 10 (rr2) is at x =
            // 1000 and layer 13 (er) at x = 1300.
            Box(100f * layer, 0f, -500f, 10f, layer, trigger: true);
        }
        return patrol;
    }

    static float Distance(Component a, Transform b)
    {
        return Vector3.Distance(a.transform.position, b.position);
    }

    [Fact]
    public void PatrolTurnsIntoThePlayersRoomAtPcp13AndIdlesThere()
    {
        PatrolScript patrol = Patrol();
        // The player stands in the rr2 zone, so at pcp13 the patrol must switch to route 6 and
        // idle in that room.
        patrol.RoomCheck.position = new Vector3(1000f, 0f, -500f);
        RunUntil(() => patrol.defpatrolmovement == 2);
        PlayerLoop.Run(0.1f);
        Assert.True(patrol.lRDoorA.GetBool("Opened"));
        RunUntil(() => patrol.patrolmovement == 6);
        Assert.True(Distance(patrol, patrol.pcp13) <= 3.5f);
        RunUntil(() => patrol.rR2DoorA.GetBool("Opened"));
        RunUntil(() => patrol.patrolanimator.GetBool("IsIdle"));
        Assert.False(patrol.patrolfootsteps.activeSelf);
        // The idle must still hold at 9.9 s and end within the next 0.3 s, with the door shut and
        // the footsteps off throughout it.
        PlayerLoop.Run(9.9f);
        Assert.True(patrol.patrolanimator.GetBool("IsIdle"));
        Assert.False(patrol.rR2DoorA.GetBool("Opened"));
        RunUntil(() => !patrol.patrolanimator.GetBool("IsIdle"), 0.3f);
        Assert.True(patrol.patrolfootsteps.activeSelf);
        Assert.True(patrol.rR2DoorA.GetBool("Opened"));
        RunUntil(() => patrol.patrolmovement == 7);
        Assert.True(Distance(patrol, patrol.pcp13) <= 3.5f);
    }

    [Theory]
    [InlineData(0f, 0)]
    [InlineData(1300f, 1)]
    public void PatrolTakesTheReturnHallwayAtPcp13AndChoosesAtPcp3(float playerX, int routeAtPcp3)
    {
        PatrolScript patrol = Patrol();
        patrol.RoomCheck.position = new Vector3(playerX, 0f, -500f);
        RunUntil(() => patrol.patrolmovement == 7);
        Assert.True(Distance(patrol, patrol.pcp13) <= 3.5f);
        RunUntil(() => patrol.patrolmovement != 7);
        Assert.Equal(routeAtPcp3, patrol.patrolmovement);
        Assert.True(Distance(patrol, patrol.pcp3) <= 3.5f);
    }

    [Theory]
    [InlineData("PlayerBack", "PJumpscare1", false)]
    [InlineData("PlayerFront", "PJumpscare2", false)]
    [InlineData("PlayerBack", "PJumpscare1", true)]
    public void PatrolSeesThePlayerUnlessAWallIsBetween(string tag, string jumpscare, bool wall)
    {
        PatrolJumpscare sight = Add<PatrolJumpscare>();
        sight.PatrolHead = Make("PatrolHead").transform;
        // The player box is 10 units ahead of the head at the origin. Its tag picks the bool:
        // PlayerBack sets PJumpscare1 and PlayerFront sets PJumpscare2.
        sight.PlayerCamera = Box(0f, 0f, 10f, 2f, tag: tag).transform;
        sight.PatrolWhole = Make("Patrol");
        Animator animator = sight.PatrolWhole.AddComponent<Animator>();
        sight.JCamera = Hidden("JCamera");
        PlayerLoop.Run(0.5f);
        if (wall)
        {
            // A Wall box at z = 5, placed 0.5 s in, sits between the head and the player and must
            // block any catch.
            Box(0f, 0f, 5f, 2f, tag: "Wall");
        }
        PlayerLoop.Run(0.95f);
        Assert.False(sight.JCamera.activeSelf);
        if (wall)
        {
            PlayerLoop.Run(3f);
            Assert.False(sight.JCamera.activeSelf || animator.GetBool(jumpscare));
            return;
        }
        // Without a wall the catch must come between 1.45 s and 1.65 s.
        RunUntil(() => sight.JCamera.activeSelf, 0.2f);
        AssertCaught(sight.JCamera, animator, jumpscare);
    }

    [Fact]
    public void VentCreatureVisitsItsWaypointsInOrder()
    {
        Ventor ventor = Add<Ventor>();
        // The waypoints lie 5 apart on x, and a stop counts as a visit within 1.5 of one.
        // FindIndex returns -1 when no waypoint is near, which records a 0 and fails the final
        // check.
        Wire(ventor, 5f, "vcp1", "vcp2", "vcp3", "vcp4", "vcp5", "vcp6", "vcp7", "vcp8");
        ventor.VentorParent = ventor.transform;
        ventor.VentorFront = ventor.transform;
        ventor.ventorrb = ventor.gameObject.AddComponent<Rigidbody>();
        Transform[] points = { ventor.vcp1, ventor.vcp2, ventor.vcp3, ventor.vcp4, ventor.vcp5, ventor.vcp6, ventor.vcp7, ventor.vcp8 };
        string visited = "";
        while (visited.Length < 15)
        {
            int state = ventor.VentMovementTemp;
            RunUntil(() => ventor.VentMovementTemp != state, 30f);
            visited += 1 + Array.FindIndex(points, point => Distance(ventor, point) <= 1.5f);
        }
        // The route reads 1-2-3-4-3-5-6-7-6-5-8-5-3-2-1, so two spurs off the line are walked out
        // and back.
        Assert.Equal("123435676585321", visited);
    }

    [Fact]
    public void VentCreatureCatchesAPlayerWithinFiveUnits()
    {
        VentorJumpscare catcher = Add<VentorJumpscare>();
        catcher.SphereCheck = Make("SphereCheck").transform;
        catcher.playermask = 1 << 8;
        catcher.JumpscareE = Make("Ventor");
        Animator animator = catcher.JumpscareE.AddComponent<Animator>();
        catcher.JCamera = Hidden("JCamera");
        // The player box is on layer 8, which is playermask. With its centre at z = 7 the player
        // is safe; moved to z = 5 it must be caught within one frame.
        GameObject player = Box(0f, 0f, 7f, 2f, 8);
        PlayerLoop.Run(1f);
        Assert.False(catcher.JCamera.activeSelf);
        player.transform.position = new Vector3(0f, 0f, 5f);
        PlayerLoop.Frame(0.02f);
        AssertCaught(catcher.JCamera, animator, "VJumpscare");
    }

    [Theory]
    [InlineData(0f)]
    [InlineData(50f)]
    [InlineData(500f)]
    public void AmbusherStandsAtTheRolledSpotOnThePlayersFloor(float playerY)
    {
        AmbushScript ambush = Add<AmbushScript>();
        ambush.lowerHWMask = 1 << 10;
        ambush.upperHWMask = 1 << 11;
        // The lower hallway is at y = 0 on layer 10 and the upper at y = 50 on layer 11; y = 500
        // is on neither floor.
        Box(0f, 0f, 0f, 10f, 10, trigger: true);
        Box(0f, 50f, 0f, 10f, 11, trigger: true);
        ambush.RoomCheck = Make("RoomCheck", 0f, playerY).transform;
        ambush.Ambush = Make("Ambusher").transform;
        PlayerLoop.Run(2.9f);
        // The ambusher stays parked at y = -300 until a little after 2.9 s, then moves within the
        // next 0.2 s.
        Assert.Equal(-300f, ambush.Ambush.position.y);
        PlayerLoop.Run(0.2f);
        float roll = playerY == 0f ? ambush.ambushroomfloatlow : ambush.ambushroomfloatup;
        Vector3[] spots = playerY == 0f ? new[] { ambush.low1, ambush.low2, ambush.low3, ambush.low4 } : new[] { ambush.up1, ambush.up2, ambush.up3 };
        // The spot index is the roll rounded up, with a minimum of 1. A roll of 2.4 gives 3, so
        // low3; a roll of 0.3 gives low1. Off both floors it stays parked.
        Vector3 expected = playerY == 500f ? new Vector3(0f, -300f, 0f) : spots[Math.Max(1, (int)Math.Ceiling(roll)) - 1];
        Assert.Equal(expected, ambush.Ambush.position);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AmbusherCatchesAPlayerStillInItsRayASecondLater(bool leaves)
    {
        AmbushJumpscare ambush = Add<AmbushJumpscare>();
        ambush.RaycasterLow = Make("RaycasterLow").transform;
        ambush.RaycasterHigh = Make("RaycasterHigh", 0f, 1f).transform;
        ambush.JumpscareE = Make("Ambusher");
        Animator animator = ambush.JumpscareE.AddComponent<Animator>();
        ambush.JCamera = Hidden("JCamera");
        // A 4-unit box centred 10 ahead spans y = -2 to 2, so it covers both raycasters at y = 0
        // and y = 1.
        GameObject player = Box(0f, 0f, 10f, 4f, tag: "PlayerFront");
        PlayerLoop.Run(0.5f);
        if (leaves)
        {
            player.transform.position = new Vector3(50f, 0f, 10f);
            PlayerLoop.Run(3f);
            Assert.False(ambush.JCamera.activeSelf || animator.GetBool("AJumpscare"));
            return;
        }
        // Not caught at 1.25 s and caught by 1.45 s. A player moved 50 units aside at 0.5 s is
        // never caught.
        PlayerLoop.Run(0.75f);
        Assert.False(ambush.JCamera.activeSelf);
        RunUntil(() => ambush.JCamera.activeSelf, 0.2f);
        AssertCaught(ambush.JCamera, animator, "AJumpscare");
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WindowBreaksInThePickedRoomAndCatchesAPlayerWhoStays(bool leaves)
    {
        WindowScript window = Add<WindowScript>();
        window.RoomCheck = Make("RoomCheck").transform;
        window.Window = Make("Window").transform;
        window.JumpscareE = Add<Animator>("WindowJumpscare").transform;
        window.JCamera = Hidden("JCamera");
        Wire(window, 0f, "br1brokenwindow", "br2brokenwindow", "erbrokenwindow", "hallwaybrokenwindow", "kitchenbrokenwindow");
        Wire(window, 0f, "br1solidwindow", "br2solidwindow", "ersolidwindow", "hallwaysolidwindow", "kitchensolidwindow");
        (window.rR1, window.BR1M, window.BR2M, window.eR, window.lowerHW, window.kitchen) = (1 << 10, 1 << 11, 1 << 12, 1 << 13, 1 << 14, 1 << 15);
        for (int layer = 10; layer <= 15; layer++)
        {
            // Zones sit at x = 200 to 300 in steps of 20, one per layer from 10 to 15. The start
            // at x = 200 is rR1, which is not among the five window rooms.
            Box(20f * layer, 0f, 0f, 10f, layer, trigger: true);
        }
        window.RoomCheck.position = new Vector3(200f, 0f, 0f);
        PlayerLoop.Run(0.1f);
        int room = window.windowroomint;
        // windowroomint runs from 1 to 5 and indexes the BR1, BR2, ER, LowerHW and Kitchen sets in
        // that order. The broken window must still be hidden while the Window transform moves to
        // the picked room.
        GameObject broken = new[] { window.br1brokenwindow, window.br2brokenwindow, window.erbrokenwindow, window.hallwaybrokenwindow, window.kitchenbrokenwindow }[room - 1];
        GameObject solid = new[] { window.br1solidwindow, window.br2solidwindow, window.ersolidwindow, window.hallwaysolidwindow, window.kitchensolidwindow }[room - 1];
        Assert.False(broken.activeSelf);
        Assert.Equal(new[] { window.BR1, window.BR2, window.ER, window.LowerHW, window.Kitchen }[room - 1], window.Window.position);

        // x = 20 * (10 + room) is the zone on layer 10 + room. For room 1 that is layer 11, BR1M.
        window.RoomCheck.position = new Vector3(20f * (10 + room), 0f, 0f);
        PlayerLoop.Run(0.1f);
        Assert.True(broken.activeSelf);
        Assert.False(solid.activeSelf);
        if (leaves)
        {
            // Leaving one second after the break must prevent any catch.
            PlayerLoop.Run(1f);
            window.RoomCheck.position = new Vector3(500f, 0f, 0f);
            PlayerLoop.Run(5f);
            Assert.False(window.JCamera.activeSelf || window.WindowJAnim.GetBool("WJumpscare"));
            return;
        }
        // Staying must avoid a catch at 2.85 s after entering and bring one by 3.05 s.
        PlayerLoop.Run(2.75f);
        Assert.False(window.JCamera.activeSelf);
        RunUntil(() => window.JCamera.activeSelf, 0.2f);
        AssertCaught(window.JCamera, window.WindowJAnim, "WJumpscare");
    }

    [Fact]
    public void ContainCatchesAPlayerOutsideAfter0Point7Seconds()
    {
        ContainScript contain = Add<ContainScript>();
        contain.RoomCheck = Make("RoomCheck").transform;
        contain.outsideMask = 1 << 8;
        // The outside zone is at x = 50 on layer 8, which matches outsideMask.
        Box(50f, 0f, 0f, 10f, 8, trigger: true);
        contain.JumpscareE = Make("Contain");
        Animator animator = contain.JumpscareE.AddComponent<Animator>();
        contain.JCamera = Hidden("JCamera");
        contain.PLight = Make("PLight");
        PlayerLoop.Run(1f);
        contain.RoomCheck.position = new Vector3(50f, 0f, 0f);
        // A single frame outside followed by a return must not trigger a catch, so the timer
        // restarts whenever the player is back inside.
        PlayerLoop.Frame(0.02f);
        contain.RoomCheck.position = new Vector3(0f, 0f, 0f);
        PlayerLoop.Run(1f);
        Assert.False(contain.JCamera.activeSelf);
        contain.RoomCheck.position = new Vector3(50f, 0f, 0f);
        // Staying outside must avoid a catch at 0.68 s and bring one by 0.78 s, and the catch also
        // hides PLight.
        PlayerLoop.Run(0.68f);
        Assert.False(contain.JCamera.activeSelf);
        RunUntil(() => contain.JCamera.activeSelf, 0.1f);
        Assert.False(contain.PLight.activeSelf);
        AssertCaught(contain.JCamera, animator, "CJumpscare");
    }
}
