/*
 * Shows notice text inside a scroll view and hides the whole panel when the close button is
 * clicked.
 */
using UnityEngine;

public class PublicNoticeView : MonoBehaviour {
	public GameObject noticetext;
	public GameObject noticescrollview;
	public UIButton closebutton;

	public void InitPublicNoticeView(string textstring)
	{
		noticetext.GetComponent<UILabel> ().text = textstring;
		noticetext.transform.parent = noticescrollview.transform;
		// The label is placed at y 180 minus half its height; for example, a 100-high label sits
		// at y 130.
		noticetext.transform.localPosition = new Vector3 (5, 180-(noticetext.GetComponent<UILabel> ().localSize.y/2), 0);
		noticetext.transform.localScale = Vector3.one;
	}
	
	public void closebuttonClick(GameObject _obj)
	{
		this.gameObject.SetActive (false);
	}

	void Start () {
		UIEventListener.Get(closebutton.gameObject).onClick+=closebuttonClick;
	}
}
