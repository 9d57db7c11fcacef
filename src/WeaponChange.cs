using UnityEngine;

/// <summary>
/// The player's weapon list. The number keys equip one entry, each shot takes a round from it and
/// Reload refills its magazine from its reserve. The statics show the equipped entry to the weapons
/// and the HUD.
/// </summary>
public class WeaponChange : MonoBehaviour {

    public Weapon[] weapons;                 // set in the inspector

    public static int currentAmmo;           // rounds in the equipped weapon's magazine
    public static int maxAmmo;               // rounds left in its reserve
    public static bool isReloading;          // a reload is pending
    public static bool shoot;                // set by a weapon when one shot is fired

    int equipped;                            // index of the equipped weapon

    void Start () {
        Equip(0);
    }

    void Update () {
        // Deactivating a weapon stops its reload coroutine, which would leave isReloading set, so
        // there is no switch while a reload is pending.
        if (!GameEngine.paused && !isReloading)
        {
            for (int i = 0; i < weapons.Length; i++)
            {
                if (Input.GetKeyDown(KeyCode.Alpha1 + i))
                {
                    Equip(i);
                }
            }
        }
        if (shoot)
        {
            weapons[equipped].currentAmmo--;
            shoot = false;
        }
        ShowAmmo();
    }

    void Equip(int index)
    {
        equipped = index;
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].weapon.SetActive(i == index);
        }
        ShowAmmo();
    }

    void ShowAmmo()
    {
        currentAmmo = weapons[equipped].currentAmmo;
        maxAmmo = weapons[equipped].maxAmmo;
    }

    /// <summary>
    /// Fills the magazine up to reloadAmmo as far as the reserve goes. The statics are set at once,
    /// because the weapons test currentAmmo again on the next frame, perhaps before this Update.
    /// </summary>
    public void Reload()
    {
        Weapon weapon = weapons[equipped];
        int rounds = weapon.reloadAmmo - weapon.currentAmmo;
        if (rounds > weapon.maxAmmo)
        {
            rounds = weapon.maxAmmo;
        }
        weapon.currentAmmo += rounds;
        weapon.maxAmmo -= rounds;
        ShowAmmo();
    }
}
