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
    
    private int m_bulletsInCurrentClip = 0;
    public int BulletsInCurrentClip
    {
        get { return m_bulletsInCurrentClip; }
    }
    
    private int m_bulletsLeft = 0;
    public int BulletsLeft
    {
        get { return m_bulletsLeft; }
    }
    
    private int m_shotsFired = 0;
    public int ShotsFired
    {
        get { return m_shotsFired; }
    }
    
    private int m_shotsToEnemies = 0;
    public int ShotsToEnemies
    {
        get { return m_shotsToEnemies; }
    }
    
    private int m_shotsToGrenades = 0;
    public int ShotsToGrenades
    {
        get { return m_shotsToGrenades; }
    }
    
    private int m_shotsToBreakableProps = 0;
    public int ShotsToBreakableProps
    {
        get { return m_shotsToBreakableProps; }
    }
    
    private float m_timeActive = 0.0f;
    public float TimeActive
    {
        get { return m_timeActive; }
        set { m_timeActive = value; }
    }
    
    void Awake()
    {
        ResetWeapon();
    }
    
    public void ResetWeapon()
    {
        m_bulletsInCurrentClip = m_bulletsPerClip;
        m_bulletsLeft = m_startingMagazines * m_bulletsPerClip;
        m_shotsFired = 0;
        m_shotsToEnemies = 0;
        m_shotsToGrenades = 0;
        m_shotsToBreakableProps = 0;
        m_timeActive = 0.0f;
    }
    
    public void Shoot()
    {
        --m_bulletsInCurrentClip;
        ++m_shotsFired;
    }
    
    public void RefillClip()
    {
        int bullets = m_bulletsPerClip - m_bulletsInCurrentClip;
        
        if (bullets > m_bulletsLeft)
        {
            bullets = m_bulletsLeft;
        }
        
        m_bulletsInCurrentClip += bullets;
        m_bulletsLeft -= bullets;
    }
}
