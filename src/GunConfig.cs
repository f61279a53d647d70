/*
 * A serializable data record for one weapon, stored in GunUpgradeSetting.arrayGunConfigs.
 */
using UnityEngine;

[System.Serializable]
public class GunConfig {
    public Sprite weaponIcon;
    public string name;
    public int bulletTotal;
    public string description;
    public int[] priceToUpgrade;
    public int rankToUnlock;
}
