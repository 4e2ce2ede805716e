/*
 * Shows one line of text on a SpriteText and fades it out. ShowMessage sets the text and colour,
 * then a coroutine holds the colour for a while and lowers its alpha to zero. A new message stops
 * the fade of the previous one so the old colour is not written over the new text.
 */
using UnityEngine;
using System.Collections;

public class MessageDisplayer : MonoBehaviour
{
    private static Color m_instructionsColor = new Color(1.0f, 0.85f, 0.35f, 1.0f);
    public static Color InstructionsColor
    {
        get { return m_instructionsColor; }
    }
    
    private SpriteText m_spriteText = null;
    
    void Awake()
    {
        m_spriteText = GetComponent<SpriteText>();
    }
    
    public void ShowMessage(string text, Color color, float time, float fadeTime, bool realTime)
    {
        StopAllCoroutines();
        
        m_spriteText.Text = text;
        m_spriteText.SetColor(color);
        
        StartCoroutine(FadeOut(color, time, fadeTime, realTime));
    }
    
    private IEnumerator FadeOut(Color color, float time, float fadeTime, bool realTime)
    {
        // With realTime, realtimeSinceStartup is used; it keeps running when Time.timeScale is
        // zero, so messages still fade while the game is paused.
        float startTime = realTime ? Time.realtimeSinceStartup : Time.time;
        float elapsed = 0.0f;
        float alpha = color.a;
        
        while (elapsed < time + fadeTime)
        {
            yield return null;
            
            elapsed = (realTime ? Time.realtimeSinceStartup : Time.time) - startTime;
            
            if (elapsed > time)
            {
                // Alpha falls linearly over fadeTime once time has passed. With time 2, fadeTime 1
                // and elapsed 2.5, it is half the starting alpha. A fadeTime of zero divides to
                // infinity, which Clamp01 turns into 1, so the text vanishes at once.
                color.a = alpha * (1.0f - Mathf.Clamp01((elapsed - time) / fadeTime));
                m_spriteText.SetColor(color);
            }
        }
    }
}
