using UnityEngine;

public class XperiaInput : MonoBehaviour
{
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right
    }
    
    // How long the item that the d-pad leaves takes to lose its highlight
    private const float m_highlightTime = 0.25f;
    
    public bool IsXperiaPlay { get; private set; }
    
    // Set by the device when its game pad slides out or back in
    public bool GamePadSlidOut { get; set; }
    
    public bool PhoneSlidOpen
    {
        get { return GamePadSlidOut && IsXperiaPlay; }
    }
    
    void Awake()
    {
        string model = SystemInfo.deviceModel;
        
        // The R800 series (R800i, R800a, R800at, R800x), Z1i and SO-01D
        IsXperiaPlay = model.Contains("R800") || model.Contains("Z1i") || model.Contains("SO-01D");
        
        RailShooterManager.Singleton.XperiaInput = this;
    }
    
    // The phone's keys as Unity reports Android's: Back (the Xperia's Circle) is Escape, the d-pad
    // the arrows, the Xperia's Cross (the d-pad centre) Return and its Start Pause
    void Update()
    {
        GUIManager gui = RailShooterManager.Singleton.GuiManager;
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gui.BackButtonInput();
        }
        
        if (Input.GetKeyDown(KeyCode.Menu))
        {
            gui.MenuButtonInput();
        }
        
        if (Input.GetKeyDown(KeyCode.Return))
        {
            gui.AcceptCurrentItem();
        }
        
        if (Input.GetKeyDown(KeyCode.Pause))
        {
            gui.PauseButtonInput();
        }
        
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            gui.BrowseMenu(Direction.Up, m_highlightTime);
        }
        
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            gui.BrowseMenu(Direction.Down, m_highlightTime);
        }
        
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            gui.BrowseMenu(Direction.Left, m_highlightTime);
        }
        
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            gui.BrowseMenu(Direction.Right, m_highlightTime);
        }
    }
}
