/*
 * Pauses every playing AudioSource on this object and its children, then later restarts just
 * those. It registers itself with RailShooterManager in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmbientLoopManager : MonoBehaviour
{
    private List<AudioSource> m_pausedSources = new List<AudioSource>();
    
    void Awake()
    {
        RailShooterManager.Singleton.AmbientLoopManager = this;
    }
    
    public void PauseMusic()
    {
        foreach (AudioSource source in GetComponentsInChildren<AudioSource>())
        {
            if (source.isPlaying)
            {
                source.Pause();
                // Only sources playing at the pause are kept, so resuming leaves stopped ones
                // silent.
                m_pausedSources.Add(source);
            }
        }
    }
    
    public void ResumeMusic()
    {
        foreach (AudioSource source in m_pausedSources)
        {
            source.Play();
        }
        
        m_pausedSources.Clear();
    }
}
