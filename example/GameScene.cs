// The scene that Unity would load, built from the real scripts with every public field they read set,
// and played from typed input lines. Used by the example program and by the tests.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameScene
{
    public GameObject floor, wall, player, playerCamera, rifle, dualWield, minigun, melee, meleeHand;
    public GameObject gameMenu, pauseMenu;
    public GameEngine gameEngine;
    public WeaponChange weaponChange;
    public Text currentAmmoText, maxAmmoText;

    public static GameScene Build()
    {
        // Engine.Reset empties the scene list before any object is made here, since each new
        // GameObject adds itself to that list, so Build can be called again in one process for a
        // fresh run.
        Engine.Reset();
        // the scripts' static fields start fresh, as when Unity enters play mode
        GameEngine.paused = false;
        PlayerCamera.rotationX = PlayerCamera.rotationY = 0;
        DualWield.fireRates = DualWield.fireRateTimer = DualWield.moveBack = 0;
        DualWield.shoot = DualWield.onShoot = Minigun.anim = false;
        WeaponChange.currentAmmo = WeaponChange.maxAmmo = 0;
        WeaponChange.isReloading = WeaponChange.shoot = false;

        GameScene s = new GameScene();
        s.floor = Make("Floor", null, new Vector3(0, -0.5f, 0));
        // The floor box spans y from -1 to 0, so its top is at y 0. The player at y 1, with the
        // controller's default height 2, has its bottom at 1 - 1 = 0, on that top.
        s.floor.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);
        s.wall = Make("Wall", null, new Vector3(0, 5, 10.5f));        // its face 10 units in front
        s.wall.AddComponent<BoxCollider>().size = new Vector3(40, 10, 1);

        s.player = Make("Player", null, new Vector3(0, 1, 0));          // standing on the floor
        s.player.tag = "Player";
        s.player.AddComponent<CharacterController>();
        s.player.AddComponent<PlayerMovoment>();
        // The camera sits 0.6 above the player's centre, at world y 1.6, and moves and turns with
        // the player as its child.
        s.playerCamera = Make("Camera", s.player.transform, new Vector3(0, 0.6f, 0));
        s.player.AddComponent<PlayerCamera>().playerCamera = s.playerCamera.AddComponent<Camera>();
        s.weaponChange = s.player.AddComponent<WeaponChange>();

        Transform view = s.playerCamera.transform;
        Vector3 right = new Vector3(0.3f, -0.3f, 0.5f), left = new Vector3(-0.3f, -0.3f, 0.5f);
        // Prefab keeps this object out of the scene, so holes does not count it. Instantiate
        // clones it, with its BulletHole component, into the scene for each copy.
        Transform bulletHole = GameObject.Prefab("BulletHole").transform;
        bulletHole.gameObject.AddComponent<BulletHole>();

        s.rifle = Make("Rifle", view, right);
        // The hand is a separate object under the camera at the rifle's place, not a child of the
        // rifle.
        Arm(s.rifle.AddComponent<GunFire>(), view, bulletHole, Make("RifleHand", view, right).transform);

        s.dualWield = Make("DualWield", view, Vector3.zero);
        DualWield dual = s.dualWield.AddComponent<DualWield>();
        dual.leftHand = Make("LeftHand", s.dualWield.transform, left);
        dual.rightHand = Make("RightHand", s.dualWield.transform, right);
        dual.leftRifle = Make("LeftRifle", s.dualWield.transform, left);
        dual.rightRifle = Make("RightRifle", s.dualWield.transform, right);
        Arm(dual.leftRifle.AddComponent<LeftRifleFire>(), view, bulletHole, dual.leftHand.transform);
        Arm(dual.rightRifle.AddComponent<RightRifleFire>(), view, bulletHole, dual.rightHand.transform);

        s.minigun = Make("Minigun", view, right);
        s.minigun.AddComponent<Animator>();
        // A null hand makes Arm leave the minigun's hand field unset.
        Arm(s.minigun.AddComponent<Minigun>(), view, bulletHole, null);

        s.melee = Make("Melee", view, right);
        s.melee.AddComponent<Animator>();
        s.melee.AddComponent<Melee>();
        // The melee hand is not in the weapon list; only the GameEngine gets it.
        s.meleeHand = Make("MeleeHand", view, right);

        // The order is the number keys' order. WeaponChange maps entry i to KeyCode.Alpha1 + i, so
        // key 1 is the rifle and key 4 is melee, whose ammo fields stay 0.
        s.weaponChange.weapons = new Weapon[] {
            new Weapon { type = "rifle", currentAmmo = 30, reloadAmmo = 30, maxAmmo = 90, weapon = s.rifle },
            new Weapon { type = "dual rifles", currentAmmo = 40, reloadAmmo = 40, maxAmmo = 120, weapon = s.dualWield },
            new Weapon { type = "minigun", currentAmmo = 100, reloadAmmo = 100, maxAmmo = 300, weapon = s.minigun },
            new Weapon { type = "melee", weapon = s.melee } };

        s.gameMenu = Make("GameMenu", null, Vector3.zero);
        s.currentAmmoText = Make("CurrentAmmo", s.gameMenu.transform, Vector3.zero).AddComponent<Text>();
        s.maxAmmoText = Make("MaxAmmo", s.gameMenu.transform, Vector3.zero).AddComponent<Text>();
        s.pauseMenu = Make("PauseMenu", null, Vector3.zero);
        // Hidden at start, so the Resume and Quit clicks in Play do nothing until the menu is
        // shown.
        s.pauseMenu.SetActive(false);
        // Made last, so in each frame the engine sends this object's messages after those of the
        // player and weapons, since it walks the scene in creation order.
        s.gameEngine = Make("GameEngine", null, Vector3.zero).AddComponent<GameEngine>();
        s.gameEngine.melee = s.melee;
        s.gameEngine.meleeHand = s.meleeHand;
        s.gameEngine.dualWield = s.dualWield;
        s.gameEngine.minigun = s.minigun;
        s.gameEngine.gameMenu = s.gameMenu;
        s.gameEngine.pauseMenu = s.pauseMenu;
        s.gameEngine.currentAmmoText = s.currentAmmoText;
        s.gameEngine.maxAmmoText = s.maxAmmoText;
        return s;
    }

    static GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        GameObject made = new GameObject(name);
        // With worldPositionStays false the parent is only set, and the next line places the
        // object relative to it. A null parent leaves it at the root.
        made.transform.SetParent(parent, false);
        made.transform.localPosition = localPosition;
        return made;
    }

    // the fields every gun script has, with some spread; its shootRotation is a child of the gun
    static void Arm(dynamic gun, Transform view, Transform bulletHole, Transform hand)
    {
        // dynamic binds these field names at run time, because the gun scripts are of different
        // types. A script that lacks one of these fields throws when Arm reaches it.
        gun.playerCamera = view;
        gun.bulletHole = bulletHole;
        // Parented to the gun at zero offset, so it moves and turns with the gun.
        gun.shootRotation = Make("ShootRotation", ((Component)gun).transform, Vector3.zero).transform;
        gun.randomNumber = 1f;
        if (hand != null)
        {
            gun.hand = hand;
        }
    }

    /// <summary>
    /// First throws if no weapon is active. Before the first frame runs WeaponChange.Start, all
    /// four are active, so this gives the rifle.
    /// </summary>
    public Weapon equipped { get { return weaponChange.weapons.First(w => w.weapon.activeSelf); } }
    /// <summary>
    /// Only clones in the active scene count, not the prefab.
    /// </summary>
    public BulletHole[] holes { get { return UnityEngine.Object.FindObjectsOfType<BulletHole>(); } }

    // "N token...": holds the tokens' inputs for N frames; key presses and clicks come on the first
    public void Play(string line)
    {
        string[] tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames;
        // A line such as "0 mouse0" or "x mouse0" is rejected, and Program skips it.
        if (!int.TryParse(tokens[0], out frames) || frames < 1)
        {
            throw new FormatException("not a frame count: " + tokens[0]);
        }
        bool[] buttons = new bool[3];
        var keys = new System.Collections.Generic.List<KeyCode>();
        var axes = new System.Collections.Generic.Dictionary<string, float>();
        string click = null;
        foreach (string token in tokens.Skip(1))
        {
            string[] pair = token.Split('=');
            float value;
            // The sixth character is the button's digit, so "mouse1" sets buttons[1]. Button 2 is
            // never set from a line.
            if (token == "mouse0" || token == "mouse1") buttons[token[5] - '0'] = true;
            else if (token == "Jump") keys.Add(KeyCode.Space);
            else if (token == "Escape") keys.Add(KeyCode.Escape);
            else if (token.Length == 1 && token[0] >= '1' && token[0] <= '4') keys.Add(KeyCode.Alpha1 + (token[0] - '1'));
            else if (token == "Resume" || token == "Quit") click = token;
            else if (pair.Length == 2 && new[] { "Horizontal", "Vertical", "MouseX", "MouseY" }.Contains(pair[0])
                && float.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                // "MouseX=-2.5" becomes axis "Mouse X" with -2.5. The invariant culture reads the
                // decimal point the same way in any locale.
                axes[pair[0].Replace("Mouse", "Mouse ")] = value;
            }
            else throw new FormatException("unknown token: " + token);
        }
        // the pause menu's buttons, as their OnClick calls the engine, only while it is shown
        if (click != null && pauseMenu.activeInHierarchy)
        {
            // The click acts before any of the line's frames run.
            if (click == "Resume") gameEngine.UnPauseGame();
            else gameEngine.QutiGame();
        }
        // held for every frame; the engine clears the pressed keys after the first
        buttons.CopyTo(Input.mouseButtons, 0);
        // Axes and buttons not named in this line go back to 0 and up. A button held on the
        // previous line therefore reads as released on this line's first frame.
        Input.axes.Clear();
        foreach (var axis in axes) Input.axes[axis.Key] = axis.Value;
        Input.keysDown.UnionWith(keys);
        // Stops early once Application.Quit has been called, so Program can print its quit line.
        for (int i = 0; i < frames && !Application.quitCalled; i++)
        {
            Engine.Frame();
        }
    }

    public string State()
    {
        BulletHole[] all = holes;
        Animator animator = equipped.weapon.GetComponent<Animator>();
        string[] bools = { "StartShoot", "Shoot", "EndShoot", "LightAttack", "StrongAttack" };
        // Lists the named bools set on the equipped weapon's animator, or "-" when it has none, as
        // for the rifle and the dual rifles.
        string playing = animator == null ? "-" : string.Join(",", bools.Where(animator.GetBool));
        // turn is "right" when DualWield.shoot is set and "left" otherwise, only while the dual
        // rifles are equipped. For any other weapon it is "-".
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:F2} weapon={1} hud={2}/{3} size={4} paused={5} cursor={6} timeScale={7} pos={8} grounded={9} look=({10:F2}, {11:F2}) holes={12} last={13} anim={14} turn={15}",
            Time.time, equipped.type, currentAmmoText.text, maxAmmoText.text, currentAmmoText.fontSize,
            GameEngine.paused, Cursor.lockState, Time.timeScale, player.transform.position,
            player.GetComponent<CharacterController>().isGrounded, PlayerCamera.rotationX, PlayerCamera.rotationY,
            all.Length, all.Length == 0 ? "-" : all.Last().transform.position.ToString(),
            playing == "" ? "-" : playing, equipped.weapon == dualWield ? (DualWield.shoot ? "right" : "left") : "-");
    }
}
