using UnityEngine;

public class StatisticsManager
{
    public int HeadShots { get; private set; }
    public int UpperBodyShots { get; private set; }
    public int LegsShots { get; private set; }
    public int AmmoBoxesPickedUp { get; private set; }
    
    public int BrokenBusts { get; private set; }
    public int BrokenChandeliers { get; private set; }
    public int BrokenDeers { get; private set; }
    public int BrokenGlasses { get; private set; }
    public int BrokenGramophones { get; private set; }
    public int BrokenGreenChairs { get; private set; }
    public int BrokenJugs { get; private set; }
    public int BrokenLeatherChairs { get; private set; }
    public int BrokenMugs { get; private set; }
    public int BrokenPalletTrolleys { get; private set; }
    public int BrokenPlants { get; private set; }
    public int BrokenRadios { get; private set; }
    public int BrokenStools { get; private set; }
    public int BrokenTills { get; private set; }
    public int BrokenTypewriters { get; private set; }
    public int BrokenVases { get; private set; }
    
    public int GrenadesShot { get; private set; }
    public int GrenadesInTheFace { get; private set; }
    public int GrenadesDodged { get; private set; }
    
    public int CoverPointSwitches { get; private set; }
    public float CoveredTime { get; private set; }
    public int DuckCounter { get; set; }
    
    public int TotalBrokenProps
    {
        get
        {
            return BrokenBusts + BrokenChandeliers + BrokenDeers + BrokenGlasses +
                BrokenGramophones + BrokenGreenChairs + BrokenJugs + BrokenLeatherChairs +
                BrokenMugs + BrokenPalletTrolleys + BrokenPlants + BrokenRadios +
                BrokenStools + BrokenTills + BrokenTypewriters + BrokenVases;
        }
    }
    
    public void Reset()
    {
        HeadShots = 0;
        UpperBodyShots = 0;
        LegsShots = 0;
        AmmoBoxesPickedUp = 0;
        
        BrokenBusts = 0;
        BrokenChandeliers = 0;
        BrokenDeers = 0;
        BrokenGlasses = 0;
        BrokenGramophones = 0;
        BrokenGreenChairs = 0;
        BrokenJugs = 0;
        BrokenLeatherChairs = 0;
        BrokenMugs = 0;
        BrokenPalletTrolleys = 0;
        BrokenPlants = 0;
        BrokenRadios = 0;
        BrokenStools = 0;
        BrokenTills = 0;
        BrokenTypewriters = 0;
        BrokenVases = 0;
        
        GrenadesShot = 0;
        GrenadesInTheFace = 0;
        GrenadesDodged = 0;
        
        CoverPointSwitches = 0;
        CoveredTime = 0.0f;
        DuckCounter = 0;
    }
    
    public void GatherStats()
    {
        Debug.Log(
            "Statistics: head shots " + HeadShots +
            ", upper body shots " + UpperBodyShots +
            ", legs shots " + LegsShots +
            ", ammo boxes " + AmmoBoxesPickedUp +
            ", broken props " + TotalBrokenProps +
            ", grenades shot " + GrenadesShot +
            ", grenades in the face " + GrenadesInTheFace +
            ", grenades dodged " + GrenadesDodged +
            ", cover point switches " + CoverPointSwitches +
            ", covered time " + CoveredTime.ToString("0.0") +
            ", ducks " + DuckCounter);
    }
}
