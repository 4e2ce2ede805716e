/*
 * Holds GUIManager's handlers for the main menu entries and the Back buttons. Each acts only on a
 * TAP event, ignoring PRESS and RELEASE, and brings in a panel through m_gameMenuPanelManager. The
 * options handler records the panel it was opened from, so options' Back returns there.
 */
using UnityEngine;

// The main menu's entries and the Back buttons that bring the previous panel in again
public partial class GUIManager
{
    private UIPanelBase m_optionsOpenedFrom = null; // the panel options was opened from

    private void PlayDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_gameMenuPanelManager.BringIn(m_questionPanel);
        }
    }

    private void ResumeSavedGameDelegate(ref POINTER_INFO ptr)
    {
        // Passes the same pointer on, so resuming acts exactly as the last-checkpoint handler
        // does.
        LastCheckPointDelegate(ref ptr);
    }

    private void ChaptersButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_gameMenuPanelManager.BringIn(m_chaptersPanel);
        }
    }

    private void OptionsDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Recorded before BringIn changes CurrentPanel; otherwise the options panel itself
            // would be stored.
            m_optionsOpenedFrom = m_gameMenuPanelManager.CurrentPanel;
            m_gameMenuPanelManager.BringIn(m_optionsMenuPanel);
        }
    }

    private void CreditsDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_gameMenuPanelManager.BringIn(m_creditsPanel);
        }
    }

    private void BackToMainMenuDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_gameMenuPanelManager.BringIn(m_mainMenuPanel);
        }
    }

    private void OptionsBackDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_gameMenuPanelManager.BringIn(m_optionsOpenedFrom);
        }
    }
}
