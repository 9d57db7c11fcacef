// One short test a job of shared/JOBS.md, through the scene the example builds and its typed input.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests read static members such as PlayerCamera.rotationX and WeaponChange.currentAmmo, which
/// belong to no single scene, so the assembly runs one test at a time.
/// </summary>
public class JobTests
{
    // a fresh scene, played line by line as the example reads them
    public static GameScene Play(params string[] lines)
    {
        // Each line is played in order, and its leading number counts steps. The waits in these
        // tests fit 50 steps to the second: 5 steps make 0.1 s and 50 make the one-second reload.
        GameScene scene = GameScene.Build();
        foreach (string line in lines)
        {
            scene.Play(line);
        }
        return scene;
    }

    internal static void Near(float expected, float actual, float within = 0.01f)
    {
        // The check is inclusive at both ends. With the default 0.01, Near(1, 0.995f) passes and
        // Near(1, 0.98f) fails.
        Assert.InRange(actual, expected - within, expected + within);
    }

    [Fact]
    public void MouseTurnsCameraPitchAndBodyYawSmoothly()
    {
        GameScene s = Play("1 MouseX=1 MouseY=0.5");
        // forward.x is the sine of the body's yaw. The cap of 0.04 therefore allows only about 2.3
        // degrees after one step of MouseX=1.
        Assert.InRange(s.player.transform.forward.x, 0.001f, 0.04f);     // smoothed: short of 3 degrees
        s.Play("29 MouseX=1 MouseY=0.5");
        s.Play("20");
        // There are 30 steps of input at 3 degrees per unit per step. MouseX=1 gives a yaw of 90,
        // and MouseY=0.5 gives 45 of pitch, negative meaning up. The 20 idle steps let the
        // smoothing catch up.
        Near(-45, PlayerCamera.rotationX);
        Near(90, PlayerCamera.rotationY);
        Near(0.707f, s.playerCamera.transform.forward.y);                // the camera looks up
        Near(1, s.player.transform.forward.x);                           // the body turns, level
    }

    [Fact]
    public void WalkRelativeToFacingAndJumpFromGround()
    {
        // Ten steps of MouseX=3 at 3 degrees per unit make 90 degrees. Then 25 steps of Vertical=1
        // move 2.5 units along x, which is 0.1 per step.
        GameScene s = Play("10 MouseX=3", "30", "25 Vertical=1");       // turned 90 degrees right
        Near(2.5f, s.player.transform.position.x, 0.05f);
        Near(0, s.player.transform.position.z, 0.05f);
        s.Play("1 Jump");
        Assert.True(s.player.transform.position.y > 1.5f);
        // After 200 steps the player is back down at height 1 and grounded.
        s.Play("200");
        Near(1, s.player.transform.position.y);
        Assert.True(s.player.GetComponent<CharacterController>().isGrounded);
    }

    [Fact]
    public void RifleFiresAtFireRateWithRecoilAndHoles()
    {
        // One shot kicks the pitch up by 1 degree and pushes the rifle back behind its hand.
        GameScene s = Play("1 mouse0");
        Transform rifle = s.rifle.transform, hand = s.rifle.GetComponent<GunFire>().hand;
        Near(-1, PlayerCamera.rotationX);
        Assert.True(rifle.position.z < hand.position.z);                 // pushed back
        Assert.Single(s.holes);
        s.Play("2 mouse0");
        // After three steps of holding the trigger, only one round is gone, because shots come 0.1
        // s apart.
        Assert.Equal(29, WeaponChange.currentAmmo);
        s.Play("2 mouse0");
        Near(hand.position.z, rifle.position.z, 0.0001f);                // back in its hand
        s.Play("45 mouse0");
        s.Play("1");
        // The trigger is held for 50 steps in all, about one second. That allows at most ten
        // shots, so 20 to 22 rounds remain.
        Assert.InRange(WeaponChange.currentAmmo, 20, 22);                // one shot each 0.1 s at most
        Assert.Equal(30 - WeaponChange.currentAmmo, s.holes.Length);
    }

    [Fact]
    public void DualRiflesFireInTurnLeftFirstAndSnapBackOnRelease()
    {
        // Key 2 brings out the dual rifles. DualWield.shoot turns true once the left rifle has
        // fired.
        GameScene s = Play("1 2", "1 mouse0");
        DualWield dual = s.dualWield.GetComponent<DualWield>();
        Assert.True(DualWield.shoot);                                    // left fired, right's turn
        Assert.True(dual.leftRifle.transform.position.z < dual.leftHand.transform.position.z);
        s.Play("4 mouse0");
        Assert.True(DualWield.shoot);                                    // one shared timer
        s.Play("2 mouse0");
        Assert.False(DualWield.shoot);
        s.Play("4 mouse0");
        // Eleven steps of holding make two shots in total, one from each rifle in turn.
        Assert.Equal(2, s.holes.Length);
        s.Play("1");
        Near(dual.rightHand.transform.position.z, dual.rightRifle.transform.position.z, 0.0001f);
        // Two shots leave 38, so the dual rifles hold their own count of 40.
        Assert.Equal(38, WeaponChange.currentAmmo);
    }

    [Fact]
    public void MinigunWarmsUpThenShootsAndWindsDown()
    {
        // 49 steps of holding only start the warm-up, with no hole yet.
        GameScene s = Play("1 3", "49 mouse0");
        Animator anim = s.minigun.GetComponent<Animator>();
        Assert.True(anim.GetBool("StartShoot"));
        Assert.Empty(s.holes);
        // The first round comes within three more steps.
        s.Play("3 mouse0");
        Assert.Single(s.holes);
        Assert.True(anim.GetBool("Shoot"));
        s.Play("12 mouse0");
        // Twelve more steps are 0.24 s. At one shot each 0.06 s, that adds up to four holes to the
        // first.
        Assert.InRange(s.holes.Length, 4, 5);                            // one each 0.06 s at most
        // 49 steps after release the wind-down is still showing. Three more steps clear it, along
        // with Minigun.anim.
        s.Play("49");
        Assert.True(anim.GetBool("EndShoot") && !anim.GetBool("Shoot"));
        s.Play("3");
        Assert.False(anim.GetBool("EndShoot") || Minigun.anim);
    }

    [Fact]
    public void MeleeButtonsHoldTheirAttacks()
    {
        // Key 4 equips the melee weapon. mouse0 sets LightAttack and mouse1 sets StrongAttack, and
        // each clears the other.
        GameScene s = Play("1 4", "1 mouse0");
        Animator anim = s.melee.GetComponent<Animator>();
        Assert.True(anim.GetBool("LightAttack") && !anim.GetBool("StrongAttack"));
        s.Play("1 mouse1");
        Assert.True(!anim.GetBool("LightAttack") && anim.GetBool("StrongAttack"));
    }

    [Fact]
    public void BulletHoleLiesOnTheFaceSpunAboutItsNormalAndGoes()
    {
        GameScene s = Play("1 mouse0", "1");
        // The shot straight ahead hits the wall's face at z 10.
        Transform hole = s.holes.Single().transform;
        Near(10, hole.position.z);
        Vector3 normal = hole.rotation * Vector3.up, side = hole.rotation * Vector3.forward;
        // The hole's up axis is its normal, and it points back toward the shooter along negative
        // z.
        Near(-1, normal.z);
        Assert.True(side.y < 0.99f);                                     // spun away from the plain turn
        // The hole is still there after 499 steps and gone by 502, so it lasts about ten seconds.
        s.Play("497");
        Assert.Single(s.holes);
        s.Play("3");
        Assert.Empty(s.holes);
    }

    [Fact]
    public void EmptyMagazineRefillsFromReserveOneSecondLater()
    {
        GameScene s = GameScene.Build();
        // The rifle's record is set to one round before the first step. A single shot then empties
        // it.
        s.weaponChange.weapons[0].currentAmmo = 1;
        s.Play("1 mouse0");
        s.Play("50");
        Assert.Equal(0, WeaponChange.currentAmmo);
        Assert.True(WeaponChange.isReloading);
        s.Play("1");
        // The magazine refills to 30 from the reserve of 90, which leaves 60.
        Assert.Equal(30, WeaponChange.currentAmmo);
        Assert.Equal(60, WeaponChange.maxAmmo);
        s.Play("5 mouse0");
        Assert.Equal(60, WeaponChange.maxAmmo);                         // no second reload pending
    }

    [Fact]
    public void NumberKeysEquipOneWeaponWithItsOwnCount()
    {
        GameScene s = Play("1 2", "1 mouse0", "1");
        // Of the four weapons, only the second is active.
        Assert.Equal(new[] { false, true, false, false }, s.weaponChange.weapons.Select(w => w.weapon.activeSelf));
        s.Play("1 1");
        Assert.Equal(30, WeaponChange.currentAmmo);
        s.Play("1 2");
        // Switching back to the duals shows the 39 left after their one shot. The rifle's count of
        // 30 stays untouched.
        Assert.Equal(39, WeaponChange.currentAmmo);
    }

    [Fact]
    public void HudShowsAmmoOrInfinityAndEngineResetsWeapons()
    {
        GameScene s = Play("1");
        // Numeric counts show at font size 25.
        Assert.Equal(new object[] { "30", "90", 25 }, new object[] { s.currentAmmoText.text, s.maxAmmoText.text, s.maxAmmoText.fontSize });
        s.Play("1 2");
        s.Play("1 mouse0");
        // Key 4 with mouse0 on the same step switches to melee. The dual rifles' shooting flag is
        // cleared, and the HUD shows infinity at size 50.
        s.Play("1 4 mouse0");
        Assert.False(DualWield.onShoot);
        Assert.Equal(new object[] { "∞", "∞", 50 }, new object[] { s.currentAmmoText.text, s.maxAmmoText.text, s.maxAmmoText.fontSize });
        s.Play("1 3");
        s.Play("1 mouse0");
        s.Play("1 1");
        Assert.False(Minigun.anim);
        // The melee hand is moved by hand. One step later the melee weapon sits on it again.
        s.meleeHand.transform.localPosition = new Vector3(1, 2, 3);
        s.Play("1");
        Near(s.meleeHand.transform.position.y, s.melee.transform.position.y, 0.0001f);
    }

    [Fact]
    public void EscapePausesResumeUnpausesQuitQuits()
    {
        GameScene s = Play("1");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        s.Play("1 Escape");
        // Escape sets the time scale to 0, unlocks the cursor and swaps the game menu for the
        // pause menu.
        Assert.True(GameEngine.paused && Time.timeScale == 0 && Cursor.lockState == CursorLockMode.None);
        Assert.True(s.pauseMenu.activeSelf && !s.gameMenu.activeSelf);
        s.Play("1 Resume");
        Assert.True(Time.timeScale == 1 && Cursor.lockState == CursorLockMode.Locked);
        Assert.True(!s.pauseMenu.activeSelf && s.gameMenu.activeSelf);
        // Five steps after Resume the game is still running, so the click did not toggle the pause
        // back on.
        s.Play("5");
        Assert.False(GameEngine.paused);
        s.Play("1 Escape");
        s.Play("1 Quit");
        Assert.True(Application.quitCalled);
    }
}
