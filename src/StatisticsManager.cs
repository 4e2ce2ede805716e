/*
 * Counts what the player did in one game: hits by body part, ammo boxes, props broken by kind,
 * grenades and cover use. Other classes bump the counters directly. RailShooterManager replaces
 * the whole object to start a new game, and GatherStats writes a summary to the Unity log.
 */
using UnityEngine;

public class StatisticsManager
{
    public int HeadShots { get; set; }
    public int UpperBodyShots { get; set; }
    public int LegsShots { get; set; }
    public int AmmoBoxesPickedUp { get; set; }
    
    public int BrokenBusts { get; set; }
    public int BrokenChandeliers { get; set; }
    public int BrokenDeers { get; set; }
    public int BrokenGlasses { get; set; }
    public int BrokenGramophones { get; set; }
    public int BrokenGreenChairs { get; set; }
    public int BrokenJugs { get; set; }
    public int BrokenLeatherChairs { get; set; }
    public int BrokenMugs { get; set; }
    public int BrokenPalletTrolleys { get; set; }
    public int BrokenPlants { get; set; }
    public int BrokenRadios { get; set; }
    public int BrokenStools { get; set; }
    public int BrokenTills { get; set; }
    public int BrokenTypewriters { get; set; }
    public int BrokenVases { get; set; }
    
    public int GrenadesShot { get; set; }
    public int GrenadesInTheFace { get; set; }
    public int GrenadesDodged { get; set; }
    
    public int CoverPointSwitches { get; set; }
    public float CoveredTime { get; set; }
    public int DuckCounter { get; set; }
    
    public int TotalBrokenProps
    {
        get
        {
            // Summed from the sixteen Broken counters on every read, so it never needs resetting
            // on its own.
            return BrokenBusts + BrokenChandeliers + BrokenDeers + BrokenGlasses +
                BrokenGramophones + BrokenGreenChairs + BrokenJugs + BrokenLeatherChairs +
                BrokenMugs + BrokenPalletTrolleys + BrokenPlants + BrokenRadios +
                BrokenStools + BrokenTills + BrokenTypewriters + BrokenVases;
        }
    }
    
    public void GatherStats()
    {
        // Only logs and resets nothing, so a second call prints the same totals. CoveredTime shows
        // one decimal, so 12.34 prints as 12.3.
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
