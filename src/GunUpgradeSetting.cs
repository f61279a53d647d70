/*
 * An asset made from the Create menu that holds the rank thresholds CharacterShop reads and the
 * per-weapon configs; both serialization callbacks are empty, so they add no behaviour.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GunUpgradeSetting", menuName = "GunConfig/GunUpgradeSetting", order = 1)]
public class GunUpgradeSetting : ScriptableObject, ISerializationCallbackReceiver {
    public int[] rankLevel;
    public GunConfig[] arrayGunConfigs;

    public void OnAfterDeserialize()
    {

    }

    public void OnBeforeSerialize()
    {

    }
}
