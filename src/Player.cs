/*
 * Holds the player's weapons and firing and ducking state, and reports ammo changes to the GUI
 * manager. It registers itself in RailShooterManager in Awake. Other code starts and stops firing,
 * and while firing is on Update spends rounds at the current weapon's rate. Reload and NextWeapon
 * are reached by name through BroadcastMessage and StartCoroutine, so renaming them breaks those
 * calls.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
    public GenericWeapon[] m_weapons = null;
    public CoverPoint m_coverPoint = null;
    
    private int m_currentWeaponIndex = 0;
    private bool m_isFiring = false;
    private float m_nextShotTime = 0.0f;
    
    public GenericWeapon CurrentWeapon
    {
        get { return m_weapons[m_currentWeaponIndex]; }
    }
    
    public CoverPoint CurrentCoverPoint
    {
        get { return m_coverPoint; }
    }
    
    private bool m_isDucking = false;
    public bool IsDucking
    {
        get { return m_isDucking; }
    }
    
    // Nothing in the game hurts the player or moves it between cover points yet
    public bool IsDead
    {
        get { return false; }
    }
    
    public bool IsChangingCoverPoint
    {
        get { return false; }
    }
    
    public bool CanSwitchWeapons
    {
        get { return m_weapons.Length > 1; }
    }
    
    void Awake()
    {
        RailShooterManager.Singleton.Player = this;
    }
    
    void Start()
    {
        RailShooterManager.Singleton.GuiManager.RefreshUI();
    }
    
    void Update()
    {
        GenericWeapon weapon = CurrentWeapon;
        
        // Only the current weapon's active time grows.
        weapon.TimeActive += Time.deltaTime;
        
        // At most one shot fires per frame, and m_nextShotTime counts from the frame that fired,
        // so at a low frame rate shots come slower than the set rate.
        if (m_isFiring && weapon.BulletsInCurrentClip > 0 && Time.time >= m_nextShotTime)
        {
            weapon.Shoot();
            RailShooterManager.Singleton.GuiManager.TakeOutOneBullet();
            // At 4 shots per second the gap is 0.25 s.
            m_nextShotTime = Time.time + 1.0f / weapon.m_shotsPerSecond;
        }
    }
    
    public bool HasWeapon(GenericWeapon weapon)
    {
        return System.Array.IndexOf(m_weapons, weapon) >= 0;
    }
    
    public void StartFiring()
    {
        m_isFiring = true;
    }
    
    public void StopFiring()
    {
        m_isFiring = false;
    }
    
    // Sent with BroadcastMessage("Reload")
    void Reload()
    {
        GenericWeapon weapon = CurrentWeapon;
        weapon.RefillClip();
        RailShooterManager.Singleton.GuiManager.SetAmmoCount(weapon.BulletsInCurrentClip, MagazinesLeft(weapon));
    }
    
    // Started by name with StartCoroutine("NextWeapon")
    IEnumerator NextWeapon()
    {
        // Wraps round: with three weapons index 2 goes to 0, and with one weapon it stays at 0.
        m_currentWeaponIndex = (m_currentWeaponIndex + 1) % m_weapons.Length;
        
        GenericWeapon weapon = CurrentWeapon;
        RailShooterManager.Singleton.GuiManager.SetCurrentWeapon(weapon.m_weaponType, weapon.BulletsInCurrentClip, MagazinesLeft(weapon));
        
        // Nothing waits here; the coroutine runs to its end on its first step.
        yield break;
    }
    
    public void Duck()
    {
        m_isDucking = true;
        // Counted on every call, even when the player is already ducking.
        ++RailShooterManager.Singleton.StatisticsManager.DuckCounter;
    }
    
    public void PokeOut()
    {
        m_isDucking = false;
    }
    
    private int MagazinesLeft(GenericWeapon weapon)
    {
        // Rounds up so a part-filled magazine counts: 13 left with 12 per clip shows 2, and 0 left
        // shows 0.
        return Mathf.CeilToInt(weapon.BulletsLeft / (float)weapon.m_bulletsPerClip);
    }
}
