using UnityEngine;

/// <summary>
/// The lightning weapon (child 0 of the Lightning prefab); its WeaponLightningBolt children hit with
/// Damage every 0.061 s.
/// </summary>
public class ThunderWeaponController : MonoBehaviour
{
    [HideInInspector]
    public int Damage;

    void OnEnable()
    {
        // ChangeWeapon switches the lightning on without a level, so it starts at the current one.
        ActiveLightning(Player.StatusUpdate);
        SoundManager.Play(Tags.audio_electric);
    }

    void OnDisable()
    {
        SoundManager.Stop(Tags.audio_electric);
    }

    /// <summary>
    /// Half the ship's power plus one per upgrade level (10 while boosted). For example, BasePower
    /// 15 at level 2 hits for 9.
    /// </summary>
    public void ActiveLightning(int level)
    {
        Damage = ShipManager.CollectionShip[ShipManager.SelectedShip].BasePower / 2 + level;
    }
}
