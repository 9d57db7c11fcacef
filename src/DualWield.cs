using UnityEngine;
using System.Collections;

public class DualWield : MonoBehaviour {

    /// <summary>
    /// Copied into the static fireRates every frame, so both rifle scripts use this instance's
    /// value.
    /// </summary>
    public float fireRate = 0.1f;    // setting a value for fire rate
    public static float fireRates;   // setting a variable for storing in times 
    /// <summary>
    /// Alternates the two rifles: false lets the left one fire and true lets the right one. Each
    /// shot flips it.
    /// </summary>
    public static bool shoot;        // for shooting sequence
    public static bool onShoot;      // for shooting sequence
    public static float fireRateTimer;
    public static float moveBack;

    public GameObject leftRifle;
    public GameObject rightRifle;
    public GameObject leftHand;
    public GameObject rightHand;


    void Update () {
        if (!GameEngine.paused)  // if in pause menu, input is not performed 
        {
            fireRates = fireRate;

            // if left click
            if (Input.GetMouseButton(0))
            {
                onShoot = true;
            }
            // if left click is release 
            if (!Input.GetMouseButton(0))
            {
                // On release both rifles snap back to their hands. This undoes any recoil offset
                // that is still applied.
                leftRifle.transform.position = new Vector3(leftHand.transform.position.x, leftHand.transform.position.y, leftHand.transform.position.z);
                rightRifle.transform.position = new Vector3(rightHand.transform.position.x, rightHand.transform.position.y, rightHand.transform.position.z);
                onShoot = false;
            }
        }
        // if out of ammo 
        if (WeaponChange.currentAmmo <= 0 && !WeaponChange.isReloading)
        {
            StartCoroutine("reload");
        }
    }
    /// <summary>
    /// Shared with GunFire and Minigun through WeaponChange.isReloading. The flag is set before the
    /// wait so that Update cannot start a second reload during that second.
    /// </summary>
    IEnumerator reload()
    {
        WeaponChange.isReloading = true;

        // Reload time = 1 sec
        yield return new WaitForSeconds(1);
        // The flag is cleared before Reload() is called. For one frame ammo can still read zero
        // while no reload is pending.
        WeaponChange.isReloading = false;

        //Reloading function
        GameObject player = GameObject.FindWithTag("Player");
        player.GetComponent<WeaponChange>().Reload();
    }
}
