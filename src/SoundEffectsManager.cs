/*
 * Pauses and resumes the sound of this object and everything under it, and registers itself in
 * RailShooterManager from Awake. PauseAll remembers which sources it stopped, so ResumeAll plays
 * exactly those again and then forgets them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundEffectsManager : MonoBehaviour
{
    private List<AudioSource> m_pausedSources = new List<AudioSource>();
    
    void Awake()
    {
        RailShooterManager.Singleton.SoundEffectsManager = this;
    }
    
    public void PauseAll()
    {
        foreach (AudioSource source in GetComponentsInChildren<AudioSource>())
        {
            // Sources that were already silent stay silent after ResumeAll.
            if (source.isPlaying)
            {
                source.Pause();
                m_pausedSources.Add(source);
            }
        }
    }
    
    public void ResumeAll()
    {
        foreach (AudioSource source in m_pausedSources)
        {
            source.Play();
        }
        
        m_pausedSources.Clear();
    }
}
