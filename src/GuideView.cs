/*
 * Shows one step of a guide overlay: a text bubble, an image, or nothing, followed by an indicator
 * placed over a target UI element. NewPlayerGuide stores the target, its parent and the step, and
 * shows GuidePanel. Clicking the background hides the bubble and moves the target under this view,
 * then positions guideTransform at a per-step offset from it. CloseGuidePanel hides the panel and
 * moves the target back to its saved parent, so it must follow NewPlayerGuide for the target to
 * return where it came from.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Xml.Serialization;
using System.Collections.Generic;
using CSBase;

public class GuideView : MonoBehaviour {

	/// <summary>
	/// The label.
	/// </summary>
	public UILabel label;
		
		/// <summary>
		/// The guide transform.
		/// </summary>
	public Transform guideTransform;

	/// <summary>
	/// The trigger tranform temp.
	/// </summary>
	private Transform triggerTranformTemp;

	/// <summary>
	/// The parent tranform temp.
	/// </summary>
	private Transform parentTranformTemp;

	/// <summary>
	/// The guide step temp.
	/// </summary>
	private int guideStepTemp;

	/// <summary>
	/// The first step.
	/// </summary>
	private bool firstStep = true;

	/// <summary>
	/// The role vector3.
	/// </summary>
	private Vector3 roleVector3;

	/// <summary>
	/// The back ground.
	/// </summary>
	public GameObject backGround;

	/// <summary>
	/// The ui texture.
	/// </summary>
	public UITexture uiTexture;
		
		/// <summary>
		/// Awake this instance.
		/// </summary>
	void Awake()
	{
		// Setting parent keeps world values, so the local transform is reset to sit at the UI
		// camera's origin at unit scale.
		gameObject.transform.parent = Globe.UICamera.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = new Vector3(1, 1, 1);
		gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
	}
		
		/// <summary>
		/// Start this instance.
		/// </summary>
	void Start()
	{
		roleVector3 = new Vector3(-335, -167, 0);
		// Registers the background click that advances from the description to the indicator.
		UIEventListener.Get(backGround).onClick += new UIEventListener.VoidDelegate(BackGroundClick);
	}
		
		/// <summary>
		/// Backs the ground click.
		/// </summary>
		/// <param name="go">Go.</param>
	void BackGroundClick (GameObject go)
	{
		// Step 105 hands control to the main panel's NewPlayerGuideFunction and returns without
		// hiding the bubble or moving the target.
		if (guideStepTemp == 105) {
			Globe.MainPanel.SendMessage("NewPlayerGuideFunction");
			return;
		}
		// While guideStepCount is 1, background clicks are ignored, so the description stays on
		// screen.
		if (MainPlayer.mainPlayer.guideStepCount == 1) {
			return;
		}
		label.transform.parent.gameObject.SetActive(false);
		uiTexture.gameObject.SetActive(false);

		// With no target stored, a click only hides the bubble and the image.
		if (triggerTranformTemp != null) {
			// Setting parent keeps the target's world position, so its localPosition is now in
			// this view's space, which the offsets below rely on.
			triggerTranformTemp.transform.parent = gameObject.transform;
			// Offsets are chosen per step, e.g. step 2 with a target at local (100, 50) puts the
			// indicator at (100, 126), while unlisted steps get (+12, -15), giving (112, 35).
			switch (guideStepTemp) {
			case 2:
				guideTransform.localPosition = new Vector3(triggerTranformTemp.localPosition.x, triggerTranformTemp.localPosition.y + 76, triggerTranformTemp.localPosition.z);
				break;
			case 7:
				guideTransform.localPosition = new Vector3(triggerTranformTemp.localPosition.x, triggerTranformTemp.localPosition.y + 140, triggerTranformTemp.localPosition.z);
				break;
			case 25:
				guideTransform.localPosition = new Vector3(triggerTranformTemp.localPosition.x, triggerTranformTemp.localPosition.y + 135, triggerTranformTemp.localPosition.z);
				break;
			case 27:
				guideTransform.localPosition = new Vector3(triggerTranformTemp.localPosition.x + 12, triggerTranformTemp.localPosition.y - 15, triggerTranformTemp.localPosition.z);
				break;
			case 38:
				guideTransform.localPosition = new Vector3(triggerTranformTemp.localPosition.x + 12, triggerTranformTemp.localPosition.y - 15, triggerTranformTemp.localPosition.z);
				break;
			case 44:
				guideTransform.localPosition = new Vector3(triggerTranformTemp.localPosition.x + 20, triggerTranformTemp.localPosition.y + 100, triggerTranformTemp.localPosition.z);
				break;
			case 42:
				guideTransform.localPosition = new Vector3(triggerTranformTemp.localPosition.x + 12, triggerTranformTemp.localPosition.y - 15, triggerTranformTemp.localPosition.z);
				break;
			case 53:
				guideTransform.localPosition = new Vector3(triggerTranformTemp.localPosition.x, triggerTranformTemp.localPosition.y + 135, triggerTranformTemp.localPosition.z);
				break;
			default:
				guideTransform.localPosition = new Vector3(triggerTranformTemp.localPosition.x + 12, triggerTranformTemp.localPosition.y - 15, triggerTranformTemp.localPosition.z);
				break;
			}
			guideTransform.gameObject.SetActive(true);
			// Deactivating and reactivating the view runs OnDisable and then OnEnable on its
			// components after the target was moved under it.
			gameObject.SetActive(false);
			gameObject.SetActive(true);
		} 
	}
		
		/// <summary>
		/// News the player guide.
		/// </summary>
		/// <param name="tiggerTranform">Tigger tranform.</param>
		/// <param name="parentTranform">Parent tranform.</param>
		/// <param name="guideStep">Guide step.</param>
	public void NewPlayerGuide(Transform tiggerTranform, Transform parentTranform, int guideStep)
	{
		triggerTranformTemp = tiggerTranform;
		parentTranformTemp = parentTranform;
		guideStepTemp = guideStep;
		guideTransform.gameObject.SetActive(false);
		// A description of "0" means no text; the bubble stays hidden and the background click
		// runs at once to show the indicator.
		if (_BaseData.BaseData.dict_GuideConfig[guideStep].guideDescribe == "0") {
			label.transform.parent.gameObject.SetActive(false);
			BackGroundClick(null);
		} 
		else if (_BaseData.BaseData.dict_GuideConfig[guideStep].guideDescribe.Substring(0, 1) == "#") {
			label.transform.parent.gameObject.SetActive(false);
			uiTexture.mainTexture = Resources.Load(_BaseData.BaseData.dict_GuideConfig[guideStep].guideDescribe.Remove(0, 1)) as Texture2D;
			uiTexture.gameObject.SetActive(true);
		} else {
			label.transform.parent.gameObject.SetActive(true);
		}
		// The label text is set in every branch, including "0" and the "#" path, but in those
		// branches its parent object is hidden.
		label.text = _BaseData.BaseData.dict_GuideConfig[guideStep].guideDescribe;
		Globe.GuidePanel.SetActive(true);
	}

		/// <summary>
		/// Closes the guide panel.
		/// </summary>
	public void CloseGuidePanel ()
	{
		Globe.GuidePanel.SetActive(false);
		// The target returns to its saved parent only when both transforms were stored by
		// NewPlayerGuide.
		if (triggerTranformTemp != null && parentTranformTemp != null) {
			triggerTranformTemp.parent = parentTranformTemp;
		}
	}
}
