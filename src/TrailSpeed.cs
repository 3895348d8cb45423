using UnityEngine;


public class TrailSpeed : MonoBehaviour
{
    
    public static Transform changeTrailSpeed(Transform obj, float speedRatio)
    {
        foreach (Transform type in obj.transform)
        {
            if (type.GetComponent<NcCurveAnimation>())
            {
                NcCurveAnimation comp = type.GetComponent<NcCurveAnimation>();
                comp.m_fDelayTime /= speedRatio;
                comp.m_fDurationTime /= speedRatio;
            }
            if (type.GetComponent<NcRotation>())
            {
                type.GetComponent<NcRotation>().SetTimeRatio(speedRatio);
            }
            if (type.GetComponent<NcParticleSystem>())
            {
                type.GetComponent<NcParticleSystem>().m_fStartDelayTime /= speedRatio;
                type.GetComponent<NcParticleSystem>().m_fEmitTime /= speedRatio;
            }
            if (type.GetComponent<NcUvAnimation>())
            {
                type.GetComponent<NcUvAnimation>().m_fScrollSpeedX *= speedRatio;
            }
            if (type.childCount > 0)
            {
                changeTrailSpeed(type, speedRatio);
            }
        }
        return null;

    }
    public static Transform changeMagicScale(Transform obj)
    {
        foreach (Transform trans in obj.transform)
        {
            trans.transform.localScale = new Vector3(trans.transform.localScale.x * 1.1f, trans.transform.localScale.y * 1.1f, trans.transform.localScale.z * 1.1f);
            if (trans.childCount > 0)
            {
                changeMagicScale(trans);
            }
        }
        return null;

    }

}
