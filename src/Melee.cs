using UnityEngine;

/// <summary>
/// The animator bools follow the mouse buttons for as long as they are held. Releasing a button
/// clears its bool.
/// </summary>
public class Melee : MonoBehaviour {

	Animator melee;

	void Start () {
        melee = transform.GetComponent<Animator>();
	}

	void Update () {
        if (!GameEngine.paused)     // if not in pause menu 
        {
            // Both attacks can be true in the same frame if both buttons are held. The animator
            // decides what happens then.
            if (Input.GetMouseButton(0))
            {
                melee.SetBool("LightAttack", true);     // activate my anim to stay true
            }
            else
            {
                melee.SetBool("LightAttack", false);    // animate attack back to false, allow the next attack
            }

            if (Input.GetMouseButton(1))
            {
                melee.SetBool("StrongAttack", true);     // activate my anim to stay true
            }
            else
            {
                melee.SetBool("StrongAttack", false);    // animate attack back to false, allow the next attack
            }
        }
    }
}
