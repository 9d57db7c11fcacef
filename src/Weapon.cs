/*
 * Serializable data record pairing a weapon's type label and three ammo counts with its scene
 * object.
 */
using UnityEngine;

[System.Serializable]
public class Weapon{
    public string type;
    public int currentAmmo;
    public int reloadAmmo;
    public int maxAmmo;

    public GameObject weapon;
}
