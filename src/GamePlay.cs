/*
 * Starts a game run from the level's cover point. StartNewGame, run as a coroutine, records the
 * phase, treats a negative phase as the tutorial, and replaces any existing player with a new one
 * at the cover point. After one frame it starts the tutorial if needed. CleanUpScene stops that
 * tutorial, and CalibrateAccelerometers fades a message on the GUI object under tilt controls.
 */
using UnityEngine;
using System.Collections;

public class GamePlay : MonoBehaviour
{
    // The tommy gun, pistol, rifle and shotgun, in that order
    public GenericWeapon[] m_availableWeapons = null;
    public CoverPoint m_coverPoint = null;
    
    public int CurrentPhase { get; private set; }
    
    void Awake()
    {
        RailShooterManager.Singleton.GamePlay = this;
    }
    
    public IEnumerator StartNewGame(int phase, bool useSavedGameSettings)
    {
        CurrentPhase = phase;
        // For example, phase -1 runs in tutorial mode and phase 0 does not.
        RailShooterManager.Singleton.IsInTutorialMode = phase < 0;
        
        // Restarting from the failed menu comes here with the old player still alive
        DestroyPlayer();
        
        GameObject playerObject = new GameObject("Player");
        playerObject.transform.position = m_coverPoint.transform.position;
        playerObject.transform.rotation = m_coverPoint.transform.rotation;
        
        Player player = playerObject.AddComponent<Player>();
        // The player shares the level's weapon array itself, not a copy.
        player.m_weapons = m_availableWeapons;
        player.m_coverPoint = m_coverPoint;
        
        // The player wakes up and shows itself on the HUD
        yield return null;
        
        if (RailShooterManager.Singleton.IsInTutorialMode)
        {
            RailShooterManager.Singleton.Tutorial.StartTutorial();
        }
    }
    
    public void DestroyPlayer()
    {
        if (RailShooterManager.Singleton.Player != null)
        {
            Destroy(RailShooterManager.Singleton.Player.gameObject);
            RailShooterManager.Singleton.Player = null;
        }
    }
    
    public void CleanUpScene()
    {
        if (RailShooterManager.Singleton.IsInTutorialMode)
        {
            RailShooterManager.Singleton.Tutorial.StopTutorial();
        }
    }
    
    public void CalibrateAccelerometers()
    {
        if (RailShooterManager.Singleton.ControlsType == RailShooterManager.Controls.Tilt)
        {
            GameObject guiObject = RailShooterManager.Singleton.GuiManager.gameObject;
            
            // Tweens from 1 to 0 over 2 seconds, calling UpdateAccelerometersMessage on the GUI
            // object on each update, and keeps running whatever the time scale is.
            iTween.ValueTo(
                guiObject,
                iTween.Hash(
                    "from", 1.0f,
                    "to", 0.0f,
                    "time", 2.0f,
                    "onupdate", "UpdateAccelerometersMessage",
                    "onupdatetarget", guiObject,
                    "ignoretimescale", true));
        }
    }
}
