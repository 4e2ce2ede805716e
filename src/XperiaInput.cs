using UnityEngine;

public class XperiaInput
{
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right
    }
    
    private bool m_isXperiaPlay = false;
    public bool IsXperiaPlay
    {
        get { return m_isXperiaPlay; }
    }
    
    // Only the device itself reports its game pad slid out
    private bool m_gamePadSlidOut = false;
    public bool PhoneSlidOpen
    {
        get { return m_gamePadSlidOut && m_isXperiaPlay; }
    }
    
    public XperiaInput()
    {
        string model = SystemInfo.deviceModel;
        
        // The R800 series (R800i, R800a, R800at, R800x), Z1i and SO-01D
        m_isXperiaPlay = model.Contains("R800") || model.Contains("Z1i") || model.Contains("SO-01D");
    }
}
