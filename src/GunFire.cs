using UnityEngine;
using System.Collections;

/// <summary>
/// Single rifle: fires while the left button is held, at most once every fireRate seconds, applying
/// spread, camera recoil and a small push-back.
/// </summary>
public class GunFire : MonoBehaviour {

    public float fireRate = 0.1f;    // setting a value for fire rate
    public float spreedMultipler = 1f;   // setting a spread
    public float randomNumber;       // for my bullet spread

    [Space(5)]
    public Transform playerCamera;   // get my camera transform
    public Transform shootRotation;  // get my shoot rotation transform
    public Transform bulletHole;     // get bullethole for bullet hole
    public Transform hand;           // get hand for gun recoil
    

    // fireRateTimer for my fireRate, which is how fast my gun shoots :)
    private float fireRateTimer;
    // moveBack for my animation to mimic recoil:]
    private float moveBack;

    void Update () {
        if (!GameEngine.paused)
        {
            if (Input.GetMouseButton(0))                                            // if left click 
            {
                // Time.time is compared to a stored "next allowed shot" time. With fireRate 0.1
                // that gives at most 10 shots a second, whatever the frame rate.
                if (fireRateTimer < Time.time && WeaponChange.currentAmmo > 0)      // if fire rate timer and currentAmmo > 0
                {
                    shootRotation.rotation = playerCamera.rotation;                 // set rotation of my shoot rotation to be equal of my current rotation
                    // The spread is uniform in [-randomNumber, randomNumber] degrees on each axis.
                    // If randomNumber is 0 every shot goes down the camera's exact line.
                    float x = Random.Range(-randomNumber, randomNumber);            // random number in my x rotaton for bullet spread
                    float y = Random.Range(-randomNumber, randomNumber);            // random number in my y rotation for bullet spread

                    shootRotation.Rotate(x, y, 0);                                  // add the number to my current rotation 
                    Debug.DrawRay(shootRotation.position, shootRotation.forward * 100, Color.red, 2f);
                    fireRateTimer = Time.time + fireRate;                           // fire rate = time + 1 fire rate for each bullet fired 
                    // The gun returns to the hand halfway through the cycle. With fireRate 0.1 it
                    // sits back for 0.05 s after each shot.
                    moveBack = Time.time + fireRate / 2;                            // move back = time + half a fire rate for each bullet fired 
                    WeaponChange.shoot = true;                                      // to up date ammo when one shot fired 
                    // Lowering rotationX tilts the view up. PlayerCamera clamps it to lookAngle on
                    // its next update.
                    PlayerCamera.rotationX -= spreedMultipler;                      // recoil rotation of playerCamera 
                    // This offset stacks only until moveBack expires, because after that the
                    // position is reset to the hand.
                    transform.position -= transform.forward * .01f;                 // recoil movement of my gun

                    // if raycast shoot hits some thing
                    RaycastHit hit;
                    // Hits are only registered within 100 units. The bullet hole is aligned with
                    // the surface normal.
                    if (Physics.Raycast(shootRotation.position, shootRotation.forward, out hit, 100f))
                    {
                        // instatiate bullet hole
                        Instantiate(bulletHole, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                    }
                }

                // if move back timer is less then current time
                if (moveBack < Time.time)
                {
                    // move gun back to hand
                    transform.position = new Vector3(hand.transform.position.x, hand.transform.position.y, hand.transform.position.z);
                }
            }
            if (!Input.GetMouseButton(0))    // if left click is not pressed / released
            {
                // keep gun position on hand 
                transform.position = new Vector3(hand.transform.position.x, hand.transform.position.y, hand.transform.position.z);
            }

        }
        // if out of ammo 
        if (WeaponChange.currentAmmo <= 0 && !WeaponChange.isReloading)
        {
            // start reload timer 
            StartCoroutine("reload");
        }
    }
    /// <summary>
    /// Runs after a one-second delay. It uses the same shared flag as the other weapons, so only
    /// one reload is ever pending.
    /// </summary>
    IEnumerator reload()
    {
        WeaponChange.isReloading = true;

        // seconds until reload
        yield return new WaitForSeconds(1);
        WeaponChange.isReloading = false;

        //Reloading function
        GameObject player = GameObject.FindWithTag("Player");
        player.GetComponent<WeaponChange>().Reload();
    }
}
