/*
 * Keeps one weapon's ammunition and usage counts. ResetWeapon fills the clip and the reserve,
 * Shoot spends a round, and RefillClip moves rounds from the reserve into the clip. Player drives
 * these calls and reads the counts for the ammo display.
 */
using UnityEngine;

public class GenericWeapon : MonoBehaviour
{
    public enum WeaponType
    {
        None,
        TommyGun,
        Pistol,
        Rifle,
        Shotgun,
        RifleGrenade
    }
    
    public WeaponType m_weaponType = WeaponType.None;
    public int m_bulletsPerClip = 12;
    public int m_startingMagazines = 3; // the reserve besides the full first clip
    public float m_shotsPerSecond = 4.0f;
    
    public int BulletsInCurrentClip { get; set; }
    public int BulletsLeft { get; set; }
    public int ShotsFired { get; set; }
    public int ShotsToEnemies { get; set; }
    public int ShotsToGrenades { get; set; }
    public int ShotsToBreakableProps { get; set; }
    public float TimeActive { get; set; }
    
    void Awake()
    {
        ResetWeapon();
    }
    
    public void ResetWeapon()
    {
        BulletsInCurrentClip = m_bulletsPerClip;
        // With the defaults the clip gets 12 rounds and BulletsLeft gets 3 * 12 = 36.
        BulletsLeft = m_startingMagazines * m_bulletsPerClip;
        ShotsFired = 0;
        ShotsToEnemies = 0;
        ShotsToGrenades = 0;
        ShotsToBreakableProps = 0;
        TimeActive = 0.0f;
    }
    
    /// <summary>
    /// The clip is not checked here; Player.Update only calls this while BulletsInCurrentClip is
    /// above zero.
    /// </summary>
    public void Shoot()
    {
        --BulletsInCurrentClip;
        ++ShotsFired;
    }
    
    public void RefillClip()
    {
        // Tops the clip up by what it lacks, capped by the reserve. With 12 per clip, 5 in the
        // clip and 4 left, 7 are wanted but only 4 move, which leaves 9 in the clip and 0 in
        // reserve.
        int bullets = m_bulletsPerClip - BulletsInCurrentClip;
        
        if (bullets > BulletsLeft)
        {
            bullets = BulletsLeft;
        }
        
        BulletsInCurrentClip += bullets;
        BulletsLeft -= bullets;
    }
}
