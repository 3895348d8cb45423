/*
 * Draws the waypoints in the editor as yellow straight segments and a red iTween curve.
 */
using UnityEngine;

public class DrawWayPoints : MonoBehaviour
{
	public Transform[] wayPoints;
	void Start()
	{
	
	}
	void OnDrawGizmos()
	{
		iTween.DrawLine(wayPoints, Color.yellow);
		iTween.DrawPath(wayPoints, Color.red);
	}
}
