using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameEngine : MonoBehaviour {

    public GameObject melee;        // melee object
    public GameObject meleeHand;    // melee hand
    public GameObject dualWield;    // dualwield object
    public GameObject minigun;      // minigun object
    public GameObject gameMenu;     // gameMenu was toggled in PauseGame() and UnPauseGame()
    public GameObject pauseMenu;    // pauseMenu was used in PauseGame() to active it

    public Text currentAmmoText;    // current ammo text
    public Text maxAmmoText;        // max ammo text

    // static boolean to track whether the player has paused my game
    public static bool paused = false;

    void Awake()
    {
        LockCursor();   // lock the cursor
    }

    /// <summary>
    /// Runs every frame, even while paused, so the ammo text and the weapon state resets still
    /// happen under the pause menu.
    /// </summary>
    void Update()
    {
        // if melee is not on my hand will display my ammo
        if (!melee.activeInHierarchy)
        {
            // Ammo values are shown at 25 and the infinity symbol at 50. Each branch sets its own
            // size so that switching weapons never keeps the other size.
            currentAmmoText.fontSize = 25;
            maxAmmoText.fontSize = 25;
            currentAmmoText.text = "" + WeaponChange.currentAmmo;                  // display current ammo
            maxAmmoText.text = "" + WeaponChange.maxAmmo;                          // display max ammo
        }
        // if melee is on my hand display infinity symbol 
        else if(melee.activeInHierarchy)
        {
            currentAmmoText.fontSize = 50;
            maxAmmoText.fontSize = 50;
            currentAmmoText.text = "∞";
            maxAmmoText.text = "∞";
        }

        // if esc key, pull up the PauseMenu()
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape only ever pauses. Unpausing has to go through UnPauseGame, usually from a
            // menu button.
            PauseGame();
        }

        // intialize hand pos and rotation while attacking
        if (!melee.activeInHierarchy)
        {
            // While the melee weapon is inactive it follows meleeHand, so it reappears at the hand
            // when enabled.
            melee.transform.position = meleeHand.transform.position;
            melee.transform.rotation = meleeHand.transform.rotation;
        }
        // prevent shooting sequence when weapon is not active to prevent error 
        if (!dualWield.activeInHierarchy)
        {
            // Without this, onShoot would stay true after switching away mid-burst, and the rifles
            // would fire as soon as dual wield came back.
            DualWield.onShoot = false;                                          
        }
        // prevent shooting sequence when weapon is not active to prevent error
        if (!minigun.activeInHierarchy)
        {
            // Clears the minigun's started-warm-up flag, so the next time it is equipped it starts
            // its warm-up again.
            Minigun.anim = false;
        }
    }

    public void LockCursor()                                                    //  Lock my cursor function 
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void UnlockCursor()                                                  //  Unlock my cursor function 
    {
        Cursor.lockState = CursorLockMode.None;
    }

    public void PauseGame()                                                     // Pause menu function 
    {
        UnlockCursor();                                                         // unlock cursor to be able to use menu 
        gameMenu.SetActive(false);                                              // disable in-game-ui(fade back later)
        pauseMenu.SetActive(true);                                              // enable pauseMenu
        // Time.timeScale 0 stops Time.time and FixedUpdate, but Update still runs. That is why
        // every input handler also checks paused.
        Time.timeScale = 0;                                                     // pause the game (stop all update function)
        paused = true;                                                          // under full pause
    }

    public void UnPauseGame()                                                   // UnPause my menu function 
    {
        LockCursor();                                                           // lock cursor
        pauseMenu.SetActive(false);                                             // disable pauseMenu
        gameMenu.SetActive(true);                                               // enable in-game-ui(fade back later)
        // timeScale goes back to 1 at once, but paused stays true for another 0.1 s. The click
        // that pressed the resume button therefore does not fire a weapon.
        Time.timeScale = 1;                                                     // continue all the update functions 
        StartCoroutine("wait");                                                 // have a 0.1 sec delay befOre unpause to remove in-game inputs 
    }

    public void QutiGame()                                                      //  Quit Function
    {
        Application.Quit();
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so it only works because timeScale was set to 1 before this
    /// started.
    /// </summary>
    IEnumerator wait()                                                          // delay before able to do something in game (An additional layer to pause)
    {
        yield return new WaitForSeconds(.1f);
        paused = false;
    }
}
