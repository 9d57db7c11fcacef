using UnityEngine;

/// <summary>
/// Left gun of the pair. It fires only while DualWield.shoot is false, then hands the turn to the
/// right gun.
/// </summary>
public class LeftRifleFire : MonoBehaviour {

    public float spreedMultipler = .25f;   // setting a spread
    public float randomNumber;       // for my bullet spread

    [Space(5)]
    public Transform bulletHole;     // get bullethole for bullet hole
    public Transform playerCamera;   // get my camera transform
    public Transform shootRotation;  // get my shoot rotation transform
    public Transform hand;           // get hand for gun recoil

    void Update () {
        
        if (!GameEngine.paused)     // if not in pause menu 
        {
            // if left click key is held and its my left rifle sequence given from Dualwield.cs
            if (DualWield.onShoot && !DualWield.shoot)
            {
                // Both rifles share one timer. With fireRates 0.1 the pair fires 10 shots a second
                // in total, not 10 each.
                if (DualWield.fireRateTimer < Time.time && WeaponChange.currentAmmo > 0)      // if fire rate timer and currentAmmo > 0
                {
                    shootRotation.rotation = playerCamera.rotation;                 // set rotation of my shoot rotation to be equal of my current rotation
                    float x = Random.Range(-randomNumber, randomNumber);            // random number in my x rotaton for bullet spread
                    float y = Random.Range(-randomNumber, randomNumber);            // random number in my y rotation for bullet spread

                    shootRotation.Rotate(x, y, 0);                                  // add the number to my current rotation 
                    Debug.DrawRay(shootRotation.position, shootRotation.forward * 100, Color.red, 2f);
                    // The turn is flipped only after a shot actually fires. With no ammo it stays
                    // where it was.
                    DualWield.shoot = !DualWield.shoot;                             // shooting sequence for left and right gun. Once one shoot the next fires :)
                    DualWield.fireRateTimer = Time.time + DualWield.fireRates;      // fire rate = time + 1 fire rate for each bullet fired
                    DualWield.moveBack = Time.time + DualWield.fireRates / 2;       // move back = time + half a fire rate for each bullet fired 
                    WeaponChange.shoot = true;                                      // to up date ammo when one shot fired 
                    // Recoil per shot here is 0.25 degrees, a quarter of the single rifle's
                    // default.
                    PlayerCamera.rotationX -= spreedMultipler;                      // recoil rotation of playerCamera 
                    transform.position -= transform.forward * .01f;                 // recoil movement of my gun

                    // if raycast shoot hits some thing
                    RaycastHit hit;
                    // Range is 100 units, the same as the other guns.
                    if (Physics.Raycast(shootRotation.position, shootRotation.forward, out hit, 100f))
                    {
                        // instatiate bullet hole
                        Instantiate(bulletHole, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                    }
                }

                // if move back timer is less then current time
                if (DualWield.moveBack < Time.time)
                {
                    // keep gun position on hand 
                    transform.position = new Vector3(hand.transform.position.x, hand.transform.position.y, hand.transform.position.z);
                }
            }
        }
    }
}
