/*
 * Recursive helpers that retune an effect hierarchy: one rescales Nc effect timings by a speed
 * ratio, and the other enlarges every descendant by 10 percent.
 */
using UnityEngine;


public class TrailSpeed : MonoBehaviour
{
    
    public static Transform changeTrailSpeed(Transform obj, float speedRatio)
    {
        // Only descendants are changed, not obj itself; with ratio 2, delays and durations halve
        // and the UV scroll speed X doubles.
        foreach (Transform child in obj.transform)
        {
            if (child.GetComponent<NcCurveAnimation>())
            {
                NcCurveAnimation comp = child.GetComponent<NcCurveAnimation>();
                comp.m_fDelayTime /= speedRatio;
                comp.m_fDurationTime /= speedRatio;
            }
            if (child.GetComponent<NcRotation>())
            {
                child.GetComponent<NcRotation>().SetTimeRatio(speedRatio);
            }
            if (child.GetComponent<NcParticleSystem>())
            {
                child.GetComponent<NcParticleSystem>().m_fStartDelayTime /= speedRatio;
                child.GetComponent<NcParticleSystem>().m_fEmitTime /= speedRatio;
            }
            if (child.GetComponent<NcUvAnimation>())
            {
                child.GetComponent<NcUvAnimation>().m_fScrollSpeedX *= speedRatio;
            }
            if (child.childCount > 0)
            {
                changeTrailSpeed(child, speedRatio);
            }
        }
        // The return value is always null, so callers see results only through the changed
        // components.
        return null;

    }
    public static Transform changeMagicScale(Transform obj)
    {
        foreach (Transform trans in obj.transform)
        {
            // Scale compounds down the tree: a grandchild grows 1.1 with its parent and 1.1
            // itself, about 1.21 in world terms.
            trans.transform.localScale = new Vector3(trans.transform.localScale.x * 1.1f, trans.transform.localScale.y * 1.1f, trans.transform.localScale.z * 1.1f);
            if (trans.childCount > 0)
            {
                changeMagicScale(trans);
            }
        }
        return null;

    }

}
