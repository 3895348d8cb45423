// Stand-in for FXMaker's effect scripts (Nc*): the timing fields and methods the game sets; they play nothing.
using UnityEngine;

public class NcCurveAnimation : MonoBehaviour
{
	public float m_fDelayTime;
	public float m_fDurationTime = 1f;
}

public class NcRotation : MonoBehaviour
{
	float mTimeRatio = 1f;

	public void SetTimeRatio(float ratio) { mTimeRatio = ratio; }
}

public class NcParticleSystem : MonoBehaviour
{
	public float m_fStartDelayTime;
	public float m_fEmitTime;
}

public class NcUvAnimation : MonoBehaviour
{
	public float m_fScrollSpeedX;
}
