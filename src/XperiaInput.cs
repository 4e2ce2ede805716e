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
    
    public bool IsXperiaPlay { get; private set; }
    
    // Only the device itself reports its game pad slid out
    private bool m_gamePadSlidOut = false;
    public bool PhoneSlidOpen
    {
        get { return m_gamePadSlidOut && IsXperiaPlay; }
    }
    
    public XperiaInput()
    {
        string model = SystemInfo.deviceModel;
        
        // The R800 series (R800i, R800a, R800at, R800x), Z1i and SO-01D
        IsXperiaPlay = model.Contains("R800") || model.Contains("Z1i") || model.Contains("SO-01D");
    }
}
