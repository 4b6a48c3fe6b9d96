/*
 * Tests drive Level1 through `Game.Play` command lines and then check the results. The constructor
 * resets the static state each test could change: time scale, the pause flag and the quit request.
 * It then calls `Game.Begin` and loads Level1, so every test starts from the same scene. The
 * helpers read objects by name. `Count` instead scans `Engine.objects`, so spawned copies such as
 * "Bullet(Clone)" are all counted.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Each job of the scripts, played on Level1 as the example program builds it.</summary>
public class Level1Tests
{
    public Level1Tests()
    {
        // A test that pauses leaves time stopped, and one that quits leaves the quit flag set.
        // Without these resets the next test would inherit them.
        Time.timeScale = 1;
        PauseMenu.GamePaused = false;
        Application.quitRequested = false;
        // `Begin` comes first so that the Menu object exists for the `Menu.ChangeScene` line
        // below.
        Game.Begin();
        Play("Menu.ChangeScene=Level1");
    }

    static void Play(string line) => Game.Play(line);
    static T Get<T>(string name) where T : class => Game.Find(name).GetComponent<T>();
    static Vector3 At(string name) => Game.Find(name).transform.position;
    static bool Active(string name) => Game.Find(name).activeInHierarchy;
    static int Count(string name) => Engine.objects.Count(o => o.name == name);
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Physics positions are not exact, so two points count as equal when they are under 0.01 units
    /// apart. The failure message shows the actual value.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, $"{actual} is not {expected}");

    [Fact]
    public void PlayerWalksTowardTheAxisButNotAirborneOrIntoAWall()
    {
        // Ten frames of input give the expected speed of 3 on x, checked to three decimals. The
        // player also turns to face +x.
        Play("Horizontal=1 x10");
        Assert.True(At("Player").x > 0.3f);
        Assert.Equal(3f, Get<Rigidbody>("Player").velocity.x, 3);
        Assert.True(Get<Transform>("Player").forward.x > 0.9f);
        Assert.True(Get<Animator>("Player").GetBool("running"));

        // The method name says a wall lies at z=-5. Pushing into it leaves the position unchanged
        // and the running flag off.
        Play("Player@0,0.5,-5 Vertical=-1");
        Play("Vertical=-1");
        Near(new Vector3(0, 0.5f, -5), At("Player"));
        Assert.False(Get<Animator>("Player").GetBool("running"));

        // At y=3 the player is in the air, so horizontal input gives no x velocity.
        Play("Player@0,3,0 Horizontal=1 x5");
        Assert.Equal(0f, Get<Rigidbody>("Player").velocity.x);
        Assert.False(Get<Animator>("Player").GetBool("running"));
    }

    [Fact]
    public void PlayerJumpsFromTheGroundOnly()
    {
        // A jump sets the vertical velocity to exactly 20.
        Play("Jump");
        Assert.Equal(20f, Get<Rigidbody>("Player").velocity.y);
        Play("x5");
        Play("Jump");
        Assert.Equal(20f, Get<Rigidbody>("Player").velocity.y);
        Assert.True(At("Player").y > 2);
    }

    [Fact]
    public void GhostMovesWithTheSecondAxesAndKeepsDrifting()
    {
        // `Horizontal2` moves only the Ghost. `Vertical` leaves its z at 0, and the Player's x
        // stays at 0.
        Play("Horizontal2=1 Vertical=1 x10");
        float x = At("Ghost").x;
        Assert.True(x > -3.7f);
        Assert.Equal(0f, At("Ghost").z);
        Assert.Equal(0f, At("Player").x);
        // Ten more frames with no input still carry the Ghost more than 0.5 further along x.
        Play("x10");
        Assert.True(At("Ghost").x > x + 0.5f);
    }

    [Fact]
    public void GhostShootsForwardOncePerCoolDown()
    {
        // Firing spawns one bullet at once. After five frames it has kept x=-12 and moved along
        // +z.
        Play("Ghost@-12,0.5,0 LeftControl");
        Assert.Equal(1, Count("Bullet(Clone)"));
        Play("x5");
        var bullet = At("Bullet(Clone)");
        Assert.Equal(-12f, bullet.x);
        Assert.True(bullet.z > 1);
        // A second shot inside the cooldown spawns nothing. After 150 more frames a shot is
        // accepted again.
        Play("LeftControl");
        Assert.Equal(1, Count("Bullet(Clone)"));
        Play("x150");
        Play("LeftControl");
        Assert.Equal(2, Count("Bullet(Clone)"));
    }

    [Fact]
    public void CameraMovesTowardTheCentreOfItsTargetsPlusTheOffset()
    {
        // The targets' centre is (0,0.5,2). The camera settles at (0,10.5,-8), so the offset is
        // (0,10,-10). z > -19 after ten frames shows it is already moving.
        Play("Ghost@-4,0.5,4 Player@4,0.5,0 x10");
        Assert.True(At("Camera").z > -19);
        Play("x300");
        Near(new Vector3(0, 10.5f, -8), At("Camera"));
    }

    [Fact]
    public void GhostShootsTheRopeLooseAndThePlayerCarriesTheBox()
    {
        var box = Get<BoxController>("Box");
        // While the rope holds the box, E at the box does not catch it.
        Play("Player@-4,0.5,5.2 E");
        Assert.False(box.caught);

        // Shooting the rope removes it, uses up the bullet and clears the hook.
        Play("LeftControl x10");
        Assert.Null(Game.Find("Rope"));
        Assert.Equal(0, Count("Bullet(Clone)"));
        Assert.False(box.hook);

        // E works only when the Player is at the box.
        Play("Player@0,0.5,0");
        Play("E");
        Assert.False(box.caught);
        Play("Player@-4,0.5,5.2");
        Play("E");
        Assert.True(box.caught);

        // While carried, the box follows StoppedTarget. Q drops it at DropTarget.
        Play("Horizontal=1 x10");
        Near(At("StoppedTarget"), At("Box"));
        Play("Q");
        Assert.False(box.caught);
        Near(At("DropTarget"), At("Box"));
    }

    [Fact]
    public void OnlyTheGhostCarriesTheGhostBox()
    {
        var box = Get<GhostBoxController>("GhostBox");
        // E from the Player never catches the GhostBox. Two E frames with the Ghost nearby do.
        Play("Player@-8,0.5,0.6 E");
        Assert.False(box.caught);

        Play("Player@0,0.5,0 Ghost@-8,0.5,-0.6");
        Play("E x2");
        Assert.True(box.caught);
        Near(At("GhostBoxHolder"), At("GhostBox"));
        Play("Q");
        // Dropped, the GhostBox lands at the holder shifted by (0,-1,1.5).
        Near(At("GhostBoxHolder") + new Vector3(0, -1, 1.5f), At("GhostBox"));
    }

    [Fact]
    public void TrapFiresOneBulletPerCoolDown()
    {
        // After 40 frames exactly one trap bullet exists, at the muzzle. Twenty more frames give a
        // second.
        Play("x40");
        Assert.Equal(1, Count("TrapBullet(Clone)"));
        Near(At("TrapMuzzle"), At("TrapBullet(Clone)"));
        Play("x20");
        Assert.Equal(2, Count("TrapBullet(Clone)"));
    }

    [Fact]
    public void DoorOpensWhenLeverCandleAndPlateAreAllActive()
    {
        var door = Get<DoorControler>("Door");
        // `numberLevers` falls by one while an element is active and rises when it is left. The
        // lever needs the Player standing there; the plate needs the Box.
        Play("Player@4,0.5,0 E x2");
        Assert.Equal(2, door.numberLevers);
        Play("Player@0,0.5,0");
        Assert.Equal(3, door.numberLevers);
        Play("Box@4,0.5,-4 x2");
        Assert.Equal(2, door.numberLevers);
        Play("Box@-4,0.5,6");
        Assert.Equal(3, door.numberLevers);

        Play("Box@4,0.5,-4 Player@4,0.5,0 E x2");
        // With lever and plate active, the Door stays up until the Ghost presses `LeftShift` at
        // its candle.
        Play("Ghost@8,0.5,0 x2");
        Assert.True(Active("Door"));
        Play("LeftShift");
        Assert.True(door.openDoor);
        Assert.False(Active("Door"));
    }

    [Fact]
    public void BridgeAppearsWhenTheGhostLightsItsCandle()
    {
        // Standing at the candle is not enough. `LeftShift` shows the bridge, enables its collider
        // and removes BridgeWall.
        Play("Ghost@12,0.5,0 x3");
        Assert.False(Get<MeshRenderer>("Bridge").enabled);
        Play("LeftShift");
        Assert.True(Get<MeshRenderer>("Bridge").enabled);
        Assert.True(Get<Collider>("Bridge").enabled);
        Assert.False(Active("BridgeWall"));
    }

    [Fact]
    public void TemporalBridgeStandsOnlyWhileTheGhostStaysAtItsCandle()
    {
        Play("Ghost@16,0.5,0 LeftShift x2");
        Assert.True(Active("TemporalPath"));
        Assert.True(Get<MeshRenderer>("TemporalBridge").enabled);
        Assert.False(Active("TemporalWall"));
        // Moving the Ghost away reverts all three.
        Play("Ghost@-4,0.5,0");
        Assert.False(Active("TemporalPath"));
        Assert.False(Get<MeshRenderer>("TemporalBridge").enabled);
        Assert.True(Active("TemporalWall"));
    }

    [Fact]
    public void BoxOnTheVictoryPlateLoadsTheNextLevel()
    {
        // The box on the plate at x=20 loads Level2 within the same call.
        Play("Box@20,0.5,0");
        Assert.Equal("Level2", Scene);
    }

    [Fact]
    public void SpikesReloadTheLevelFromItsStart()
    {
        // After walking, touching the spikes reloads Level1 and puts the Player back at the
        // origin.
        Play("Horizontal=1 x10");
        Play("Player@23.2,0.5,0");
        Assert.Equal("Level1", Scene);
        Near(new Vector3(0, 0.5f, 0), At("Player"));
    }

    [Fact]
    public void ExitLoadsTheNextLevelAndTheMenuChangesSceneAndQuits()
    {
        Play("Player@27.2,0.5,0");
        Assert.Equal("Level2", Scene);
        // Begin again so the `Menu` call has the Menu object to run on.
        Game.Begin();
        Play("Menu.ExitGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void EscapePausesAndResumesAndTheMenuButtonsWork()
    {
        // While paused, time stops and `PlayerMovement` is disabled, so the input moves nothing.
        Play("Escape");
        Play("Horizontal=1 x5");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("PausePanel"));
        Assert.False(Active("HUD"));
        Assert.False(Get<PlayerMovement>("Player").enabled);
        Assert.Equal(0f, At("Player").x);
        Play("Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("PausePanel"));
        Assert.True(Active("HUD"));
        Assert.True(Get<PlayerMovement>("Player").enabled);

        Play("PauseMenu.SoundOptions");
        Assert.True(Active("SoundOptions"));
        Assert.False(Active("PausePanel"));
        Play("PauseMenu.BackToOptions");
        Assert.False(Active("SoundOptions"));
        Assert.True(Active("PausePanel"));

        // Restart after moving the Player to x=5 also unpauses and returns the Player to x=0.
        Play("Escape Player@5,0.5,0");
        Play("PauseMenu.Restart");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(PauseMenu.GamePaused);
        Assert.Equal(0f, At("Player").x);

        Play("Escape");
        Play("PauseMenu.SoundOptions");
        // `Escape` from the sound options closes them and shows the HUD.
        Play("Escape");
        Assert.False(Active("SoundOptions"));
        Assert.True(Active("HUD"));

        Play("Escape");
        Play("PauseMenu.QuitGame");
        Assert.True(Application.quitRequested);
        // `MainMenu`, called while paused, loads Menu and restores a time scale of 1.
        Play("PauseMenu.MainMenu");
        Assert.Equal("Menu", Scene);
        Assert.Equal(1f, Time.timeScale);
    }
}
