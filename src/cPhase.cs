/*
 * Stores one phase's tuning values. The constructor copies every argument into the field of the
 * same meaning and does nothing else.
 */
using UnityEngine;
                   
public class cPhase
{
    public int nIndex;
    public int nDistanceThreshold;
    /// <summary>
    /// Base forward speed; the movement code derives its target and its up and down limits as
    /// multiples of it.
    /// </summary>
    public float fFwdSpeed;
    /// <summary>
    /// Lerp rate used on downhill cells, while the down factor serves uphill cells and the tmp
    /// factor flat ones.
    /// </summary>
    public float fFwdUpFactor;
    public float fFwdDownFactor;   
    public float fFwdTmpFactor;	
    /// <summary>
    /// Obstacle count and, below, the minimum zombie count; both are used when spawning three cells
    /// ahead.
    /// </summary>
    public int nObstacles;
    /// <summary>
    /// Fraction of maxHealth; a hit that leaves health at or above it resets the speed-up timer.
    /// </summary>
    public float fHealthLimit;
    public int nZombieMax;
    public int nZombieMin;
    public int nSameWidthPlatfromRepetiton;
    public int nSameDirectionPlatfromRepetiton;
    public int nSamePlatfromRepetiton;
    public int nSamePlatfromRepetitonUp;
    public int nSamePlatfromRepetitonFwd;
    public int nSamePlatfromRepetitonDown;
    public int nCurIdx1Min;
    public int nCurIdx1Max;
    public int nCurIdx2Min;
    public int nCurIdx2Max;
    public int nCurIdx3Min;
    public int nCurIdx3Max;
    public float creepTriggerThreshold;
    /// <summary>
    /// Arguments are positional in field order, so swapping two arguments of the same type compiles
    /// and quietly fills the wrong fields.
    /// </summary>
    public cPhase(int Index, int DistanceThreshold, float FwdSpeed, float FwdUpFactor, float FwdDownFactor, float FwdTmpFactor,
           int Obstacles, float HealthLimit, int ZombieMax, int ZombieMin,
           int SameWidthPlatfromRepetiton,int SameDirectionPlatfromRepetiton,int SamePlatfromRepetiton,int SamePlatfromRepetitonUp,
           int SamePlatfromRepetitonFwd,int SamePlatfromRepetitonDown,
           int CurIdx1Min,int CurIdx1Max,int CurIdx2Min,int CurIdx2Max,int CurIdx3Min, int CurIdx3Max,float TriggerThreshold
	   )
    {
        nIndex = Index;
        nDistanceThreshold = DistanceThreshold;
        fFwdSpeed = FwdSpeed;
        fFwdUpFactor = FwdUpFactor;
        fFwdDownFactor = FwdDownFactor;
        fFwdTmpFactor=FwdTmpFactor;
        nObstacles = Obstacles;
        fHealthLimit = HealthLimit;
        nZombieMax = ZombieMax;
        nZombieMin = ZombieMin;
        nSameWidthPlatfromRepetiton=SameWidthPlatfromRepetiton;
        nSameDirectionPlatfromRepetiton=SameDirectionPlatfromRepetiton;
        nSamePlatfromRepetiton=SamePlatfromRepetiton;
        nSamePlatfromRepetitonUp = SamePlatfromRepetitonUp;
        nSamePlatfromRepetitonFwd = SamePlatfromRepetitonFwd;
        nSamePlatfromRepetitonDown = SamePlatfromRepetitonDown;
        nCurIdx1Min=CurIdx1Min;
        nCurIdx1Max = CurIdx1Max;
        nCurIdx2Min = CurIdx2Min;
        nCurIdx2Max = CurIdx2Max;
        nCurIdx3Min = CurIdx3Min;
        nCurIdx3Max = CurIdx3Max;
        creepTriggerThreshold = TriggerThreshold;
    }
}
