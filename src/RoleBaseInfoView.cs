/*
 * A panel placed under the UI camera that shows the player's union name and sends an exchange. The
 * input text goes into MainPlayer.exChangeNumber and the ExChangeController message is sent with
 * the loading panel shown. ExChangeSucceed then empties the input.
 */
using UnityEngine;

public class RoleBaseInfoView : MonoBehaviour
{
    public UILabel unionNameLabel;
    public UIInput exChangeInput;
    public UIButton exChangeButton;
    public UIButton closeButton;
    void Awake()
    {
        // Reset after reparenting so the panel sits at the camera's origin, at unit scale and with
        // no rotation.
        this.gameObject.transform.parent = Globe.UICamera.transform;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        this.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }
    void Start()
    {
        UIEventListener.Get(closeButton.gameObject).onClick += CloseView;
        UIEventListener.Get(exChangeButton.gameObject).onClick += ExChangeButtonClick;
    }
    private void ExChangeButtonClick(GameObject go)
    {
        MainPlayer.mainPlayer.exChangeNumber = exChangeInput.value;
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("ExChangeController");
    }
    private void CloseView(GameObject go)
    {
        gameObject.SetActive(false);
    }

    private void RoleBaseInfoOpen()
    {
        unionNameLabel.text = MainPlayer.mainPlayer.myUnionData.union_Name;
    }
    private void ExChangeSucceed()
    {
        exChangeInput.value = string.Empty;
    }
}
