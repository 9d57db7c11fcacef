using UnityEngine;
using System.Collections;

/// <summary>
/// The first click starts the spin-up animation and delays the first shot by warmUpTime. After that
/// it fires every fireRate seconds until about one second after release.
/// </summary>
public class Minigun : MonoBehaviour {

    public float fireRate = .06f;
    public float warmUpTime = 1;
    /// <summary>
    /// Static so that GameEngine can reset it when the minigun is switched away.
    /// </summary>
    public static bool anim = false;
    private bool onShoot;
    private float fireRateTimer;
    private float offShootTimer;

    public float randomNumber;       // for my bullet spread

    [Space(5)]
    public Transform bulletHole;     // get bullethole for bullet hole
    public Transform playerCamera;   // get my camera transform
    public Transform shootRotation;  // get my shoot rotation transform

    Animator minigunAnim;

    void Start()
    {
        minigunAnim = transform.GetComponent<Animator>();
    }

    void Update()
    {
        bool gunShootable = true;      // a bool for shootin sequence 

        if (!GameEngine.paused)        // if not in pause menu
        {
            // With no ammo, gunShootable blocks firing and the release handling for this frame.
            // The gun stays in its end animation until offShootTimer runs out.
            if (WeaponChange.currentAmmo <= 0)  // out of ammo, override to proper animation
            {
                gunShootable = false;           // for the shoot sequence 

                // default animation 
                minigunAnim.SetBool("StartShoot", false);
                minigunAnim.SetBool("Shoot", false);
                minigunAnim.SetBool("EndShoot", true);

                // if the end shoot timer is over 
                if (offShootTimer < Time.time)
                {
                    // force back to default animations
                    minigunAnim.SetBool("StartShoot", false);
                    minigunAnim.SetBool("Shoot", false);
                    minigunAnim.SetBool("EndShoot", false);

                    anim = false;           // set to false to play start shoot animation when mouse is click
                    onShoot = false;        // set to false to initialize warm up time
                }
            }

            // This runs only once per spin-up, because anim stays true until the wind-down
            // finishes.
            if (Input.GetMouseButton(0) && !anim)                 // if left click and start shoot animation has NOT played
            {
                anim = true;                                      // set my anim bool to true to prevent showing animation repeatedly 
                minigunAnim.SetBool("EndShoot", false);           // set shoot ani to false, to prevent unnecessay shoot animation
                minigunAnim.SetBool("StartShoot", true);          // ramp start shoot animation

                // If a previous shot's timer has run out, the first shot is delayed by warmUpTime.
                // With warmUpTime 1, holding from t=0 gives the first shot at about t=1.
                if (fireRateTimer < Time.time)                    // if fireRateTimer is less than sys time for warm up time
                {
                    fireRateTimer = Time.time + warmUpTime;       // set fire rate timer = sys time + warm up time
                    onShoot = true;                               // to allow shoot sequence to execute 
                }

            }
            // if anim started and left click hold and ammo > 0 
            if (Input.GetMouseButton(0) && anim && WeaponChange.currentAmmo > 0 && gunShootable)
            {
                // onShoot is set true on every held frame, so the firing check below depends only
                // on the timer.
                onShoot = true;                                      // for shoot sequence
                minigunAnim.SetBool("EndShoot", false);              // set shoot ani to false, to prevent unnecessay shoot animation  
                minigunAnim.SetBool("Shoot", true);                  // set shoot animation to true
                                                                     
                if (fireRateTimer < Time.time && onShoot)            // if fireRateTimer is less then sys time and onShoot = true
                {
                    shootRotation.rotation = playerCamera.rotation;                 // set rotation of my shoot rotation to be equal of my current rotation
                    float x = Random.Range(-randomNumber, randomNumber);            // random number in my x rotaton for bullet spread
                    float y = Random.Range(-randomNumber, randomNumber);            // random number in my y rotation for bullet spread

                    shootRotation.Rotate(x, y, 0);                                  // add the number to my current rotation 
                    Debug.DrawRay(shootRotation.position, shootRotation.forward * 100, Color.red, 2f);
                    // After the warm-up, shots are fireRate apart. With 0.06 s that is about 16
                    // shots a second.
                    fireRateTimer = Time.time + fireRate;           // set fireRateTimer = sys time + fireRate
                    WeaponChange.shoot = true;                      // for updating current ammo when shot is fired
                    
                    // if raycast shoot hits some thing
                    RaycastHit hit;
                    if (Physics.Raycast(shootRotation.position, shootRotation.forward, out hit, 100f))
                    {
                        // instatiate bullet hole
                        Instantiate(bulletHole, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                    }
                }
            }
            // out of ammo but startShoot anim has played 
            else if (Input.GetMouseButton(0) && WeaponChange.currentAmmo <= 0)  
            {
                // override to endShoot animation
                minigunAnim.SetBool("StartShoot", false);
                minigunAnim.SetBool("Shoot", false);
                minigunAnim.SetBool("EndShoot", true);
            }

            // if left click is release and have ampo 
            if (Input.GetMouseButtonUp(0) && gunShootable)
            {
                // The wind-down lasts one second after release. Pressing again within that second
                // resumes firing without another warm-up, because anim is still true.
                offShootTimer = Time.time + 1f;                     // offShootTimer = sys time + 1 sec
            }
            
            // if left click not perform and have ammo 
            if (!Input.GetMouseButton(0) && gunShootable)
            {
                minigunAnim.SetBool("EndShoot", false);             // set shoot ani to false, to prevent unnecessay shoot animation
                minigunAnim.SetBool("StartShoot", false);           // set start shoot ani to false, to prevent unnecessay end shoot animation    
                minigunAnim.SetBool("Shoot", false);                // set shoot ani to false, to prevent unnecessay shoot animation
                minigunAnim.SetBool("EndShoot", true);              // set endshoot animation to true

                // if the end shoot timer is over
                if (offShootTimer < Time.time)
                {
                    // force back to default animations
                    minigunAnim.SetBool("StartShoot", false);
                    minigunAnim.SetBool("Shoot", false);
                    minigunAnim.SetBool("EndShoot", false);

                    anim = false;           // set to false to play start shoot animation when mouse is click                   
                    onShoot = false;        // set to false to initialize warm up time                    
                }
            }
        }
        // if out of ammo 
        if (WeaponChange.currentAmmo <= 0 && !WeaponChange.isReloading)
        {
            StartCoroutine("reload");   // start reload timer 
        }
    }
    /// <summary>
    /// Same one-second shared reload as the rifles. It does not depend on the animation state.
    /// </summary>
    IEnumerator reload()
    {
        WeaponChange.isReloading = true;

        // Reload time = 1 sec
        yield return new WaitForSeconds(1);
        WeaponChange.isReloading = false;

        //Reloading function
        GameObject player = GameObject.FindWithTag("Player");
        player.GetComponent<WeaponChange>().Reload();
    }
}
