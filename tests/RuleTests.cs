// The rules the jobs rest on: pause, look and move limits, rounds and reloads, the minigun's timers,
// switching, and where shots land.
using UnityEngine;
using Xunit;
using static JobTests;

public class RuleTests
{
    [Fact]
    public void PauseStopsFireLookAndMoveAndInputWaitsAfterResume()
    {
        // For 20 paused steps the player fires, looks and moves. None of it has any effect, and
        // the second Escape leaves the game paused.
        GameScene s = Play("1", "1 Escape", "20 mouse0 MouseX=1 Vertical=1", "1 Escape");
        Assert.True(GameEngine.paused);                                  // Escape only pauses
        Assert.Empty(s.holes);
        Assert.Equal(0, PlayerCamera.rotationY);
        Near(0, s.player.transform.position.z);
        s.Play("1 Resume");
        // After Resume, the first four steps of firing are ignored, and the fifth one shoots.
        s.Play("4 mouse0");
        Assert.Empty(s.holes);                                           // 0.1 s before input counts
        s.Play("1 mouse0");
        Assert.Single(s.holes);
    }

    [Fact]
    public void PitchStaysClampedUnderMouseAndRecoilYawIsFree()
    {
        // Ten steps of MouseY=5 would add 150 degrees of pitch but stop at -80. The yaw of 10 × 20
        // × 3 = 600 is never wrapped.
        GameScene s = Play("10 MouseY=5 MouseX=20");
        Assert.Equal(-80, PlayerCamera.rotationX);
        Assert.Equal(600, PlayerCamera.rotationY);
        s.Play("10 mouse0");
        Assert.Equal(-80, PlayerCamera.rotationX);
        // MouseY=-9 would give 270 downward, and the pitch stops at 80.
        s.Play("10 MouseY=-9");
        Assert.Equal(80, PlayerCamera.rotationX);
    }

    [Fact]
    public void JumpOnlyFromGroundAndNoSteeringInTheAir()
    {
        // Both runs last 27 steps. The second jump and all steering in the air make no difference,
        // so the two positions match exactly.
        GameScene s = Play("5 Vertical=1", "1 Jump Vertical=1", "10", "1 Jump Horizontal=1", "10 Horizontal=1 Vertical=-1");
        Vector3 steered = s.player.transform.position;
        s = Play("5 Vertical=1", "1 Jump Vertical=1", "21");
        Assert.True(steered.y > 2 && steered.z > 2);                     // still flying forward
        Assert.Equal(s.player.transform.position, steered);
    }

    [Fact]
    public void NoShotAtZeroRoundsAndAnEmptyReserveGivesNothing()
    {
        // With no rounds and no reserve, 60 steps of firing make no hole and give no rounds.
        GameScene s = GameScene.Build();
        s.weaponChange.weapons[0].currentAmmo = 0;
        s.weaponChange.weapons[0].maxAmmo = 0;
        s.Play("60 mouse0");
        Assert.Empty(s.holes);
        Assert.Equal(0, WeaponChange.currentAmmo);
        // Reserve added during the reload is drawn in full at its end. The 10 rounds go to the
        // magazine and leave 0.
        s.weaponChange.weapons[0].maxAmmo = 10;
        s.Play("60");
        Assert.Equal(10, WeaponChange.currentAmmo);
        Assert.Equal(0, WeaponChange.maxAmmo);
    }

    [Fact]
    public void MinigunSkipsWarmUpWithinASecondOfReleaseAndEndsWhenEmpty()
    {
        // The minigun fires for 60 steps and is released for 40. Pressing again within a second
        // shoots on the first step, with no warm-up.
        GameScene s = Play("1 3", "60 mouse0", "40");
        int holes = s.holes.Length;
        s.Play("1 mouse0");
        Assert.Equal(holes + 1, s.holes.Length);
        s.Play("2");
        // With one round left, the minigun fires it and then winds down, with all three animation
        // flags settled.
        s.weaponChange.weapons[2].currentAmmo = 1;
        s.Play("5 mouse0");
        Animator anim = s.minigun.GetComponent<Animator>();
        Assert.True(anim.GetBool("EndShoot") && !anim.GetBool("Shoot") && !anim.GetBool("StartShoot"));
        Assert.Equal(holes + 2, s.holes.Length);
    }

    [Fact]
    public void NoSwitchWhilePausedOrReloading()
    {
        // Key 2 is ignored while paused.
        GameScene s = Play("1 Escape", "1 2");
        Assert.True(s.rifle.activeSelf);
        s.Play("1 Resume");
        s.Play("5");
        // An empty magazine starts a reload, and key 2 is ignored until 50 steps have passed.
        s.weaponChange.weapons[0].currentAmmo = 0;
        s.Play("2");
        s.Play("1 2");
        Assert.True(s.rifle.activeSelf && !s.dualWield.activeSelf);
        s.Play("50");
        s.Play("1 2");
        Assert.True(s.dualWield.activeSelf);
    }

    [Fact]
    public void HolesLieOnTheFloorFacingUpAndNothingBeyondRangeIsHit()
    {
        // 10 × -1 × 3 turns the view 30 degrees down. The shot lands on the floor at height 0, and
        // the hole faces up.
        GameScene s = Play("10 MouseY=-1", "20", "1 mouse0", "1");
        Transform hole = s.holes[0].transform;
        Near(0, hole.position.y);
        Near(1, (hole.rotation * Vector3.up).y);
        // The pitch is set straight to 3 degrees up, then the wall is moved out. No new hole
        // appears, so the range ends short of 101 units.
        PlayerCamera.rotationX = -3;
        s.Play("20");
        s.wall.transform.position = new Vector3(0, 5, 102);             // its face 101 units from the gun
        s.Play("10 mouse0");
        Assert.Single(s.holes);
    }
}
