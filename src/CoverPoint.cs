/*
 * Marks a spot with a cover type, which is Undefined unless set, for example to Crouching.
 */
using UnityEngine;

public class CoverPoint : MonoBehaviour
{
    public enum CoverType
    {
        Undefined,
        None,
        Crouching,
        StandingUpLeft,
        StandingUpRight
    }
    
    public CoverType m_coverType = CoverType.Undefined;
}
