/*
 * Blocks rapid repeat clicks: each NGUI OnClick turns the object's BoxCollider off and re-enables
 * it 0.5 seconds later.
 */
using UnityEngine;

//按钮一段时间内只允许被点击一次
public class LimitButtonClick : MonoBehaviour {

    BoxCollider boxCollider;

	// Use this for initialization
	void Start () {

        boxCollider = this.gameObject.GetComponent<BoxCollider>();
	}

    void OnClick()
    {
        boxCollider.enabled = false;
        this.Invoke("SetTrue", 0.5f);
    }

    void SetTrue()
    {
        boxCollider.enabled = true;
    }

}
