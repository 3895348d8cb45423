using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Xml.Serialization;
using System.Collections.Generic;
using CSBase;

public class GetNewPetView : MonoBehaviour {

	/// <summary>
	/// The background object.
	/// </summary>
	public GameObject backGroundObj;

	/// <summary>
	/// The pet card view.
	/// </summary>
	public InitPetCardView petCardView;

	/// <summary>
	/// The tween_pos.
	/// </summary>
	public TweenPosition tween_pos;

	/// <summary>
	/// The tween_rotition.
	/// </summary>
	public TweenRotation tween_rotition;

	/// <summary>
	/// The tween_scale.
	/// </summary>
	public TweenScale tween_scale;

	//private
	/// <summary>
	/// The type of the get.
	/// </summary>
	private string getType;

	/// <summary>
	/// The box count.
	/// </summary>
	private int boxCount;

	/// <summary>
	/// The magic object.
	/// </summary>
	private GameObject magicObj;

	/// <summary>
	/// The t001 queue.
	/// </summary>
	private GameObject t001Queue;

	/// <summary>
	/// The t002 queue.
	/// </summary>
	private GameObject t002Queue;

	/// <summary>
	/// The t03 queue.
	/// </summary>
	private GameObject t03Queue;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		if (magicObj == null) {
			magicObj = Instantiate(Globe.allSceneMagicObject["T220010"]) as GameObject;
			magicObj.transform.parent = gameObject.transform;
			magicObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
			magicObj.transform.localPosition = new Vector3(3, -35, 0);
			magicObj.transform.localScale = new Vector3(200, 200, 200);
			t001Queue = magicObj.transform.Find("t01/t001").gameObject;
			t002Queue = magicObj.transform.Find("t02/t002").gameObject;
			t03Queue = magicObj.transform.Find("t03").gameObject;
			StartCoroutine("ChangeMagicQueue");
		}

	}
		
		/// <summary>
		/// Autos the click.
		/// </summary>
		/// <returns>The click.</returns>
	private IEnumerator AutoClick() 
	{
		yield return new WaitForSeconds(1);
		BackGroundObjClick(null);
	}

	/// <summary>
	/// Backs the ground obj click.
	/// </summary>
	/// <param name="go">Go.</param>
	private void BackGroundObjClick (GameObject go)
	{
		tween_rotition.enabled = true;
		tween_pos.PlayForward();
		tween_rotition.PlayForward();
		tween_scale.PlayForward();
	}
		
		/// <summary>
		/// Tweens the finish.
		/// </summary>
	public void TweenFinish ()
	{
		tween_rotition.enabled = false;
		StartCoroutine("ObjSetActive");
	}

	/// <summary>
	/// Objs the set active.
	/// </summary>
	/// <returns>The set active.</returns>
	private IEnumerator ObjSetActive ()
	{
		yield return new WaitForSeconds(0.1f);
		if (getType == "box") {
			if (MainPlayer.mainPlayer.boxPetTypeList.Count > boxCount) {
				InitView (MainPlayer.mainPlayer.boxPetTypeList[boxCount], new Vector3(567, 225, 0), "box");
				StartCoroutine("AutoClick");
			} else {
				boxCount = 0;
				gameObject.SetActive(false);
			}
		} else {
			boxCount = 0;
			gameObject.SetActive(false);
		}
	}
		
		/// <summary>
		/// Inits the view.
		/// </summary>
		/// <param name="_petId">_pet identifier.</param>
		/// <param name="_pos">_position.</param>
	public void InitView (int _petId, Vector3 _pos, string _getType) 
	{
		getType = _getType;
		petCardView.transform.localPosition = new Vector3 (3, -35, 0);
		petCardView.transform.localEulerAngles = new Vector3(0, 0, 0);
		petCardView.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		_BaseData.PetCard cardTemp = new _BaseData.PetCard ();
		if (_getType == "call") {
			cardTemp = MainPlayer.mainPlayer.allPetCard [_petId];
		} else {
			cardTemp = _BaseData.BaseData.dict_PetConfig [_petId];
		}
		petCardView.InitPetCard (cardTemp.name, cardTemp.quality, cardTemp.property, cardTemp.petModel, cardTemp.grade, 1);
		tween_pos.to = _pos;
		tween_pos.ResetToBeginning ();
		tween_rotition.ResetToBeginning ();
		tween_scale.ResetToBeginning ();
		boxCount++;
		StartCoroutine("ChangeMagicQueue");
	}

	/// <summary>
	/// Lates the update.
	/// </summary>
	void LateUpdate ()
	{
		StartCoroutine("ChangeMagicQueue");
	}

	/// <summary>
	/// Changes the magic queue.
	/// </summary>
	/// <returns>The magic queue.</returns>
	private IEnumerator ChangeMagicQueue ()
	{
		yield return new WaitForSeconds(0.1f);
		t001Queue.renderer.materials[0].renderQueue = gameObject.GetComponent<UIPanel>().startingRenderQueue+1;
		t002Queue.renderer.materials[0].renderQueue = gameObject.GetComponent<UIPanel>().startingRenderQueue+1;
		t03Queue.renderer.materials[0].renderQueue = gameObject.GetComponent<UIPanel>().startingRenderQueue+1;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		
	}
}
