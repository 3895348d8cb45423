/*
 * Each frame moves one transform left, and once it reaches x -3200 it is placed 2545 units to the
 * right of a second transform.
 */
using UnityEngine;

public class TweenController : MonoBehaviour {

    public TweenAlpha tween_alpha;
    public TweenPosition tween_pos;
    public Transform _transform, _transform1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (_transform.localPosition.x <= -3200)
        {
            _transform.localPosition = new Vector3(_transform1.localPosition.x + 2545,163,0);
        }
        else
        {
            _transform.Translate(-0.08f * Time.deltaTime, 0, 0);
        }
	}
}
