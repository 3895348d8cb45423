/*
 * A panel under the UI camera for levelling a star soul. The one and ten buttons differ only in
 * the count they put in MainPlayer.soulLevelUpCount before they show the loading panel and send
 * SoulLevelUpController. StarSoulOpenSucceed hides the loading panel and shows the soul name and
 * pot experience, and PotOpenSucceed shows the gained experience.
 */
using UnityEngine;

public class StarSoulView : MonoBehaviour
{
    public UILabel soulNameLabel;
    public UILabel expLabel;
    public UILabel getExpLabel;
    public UIButton oneButton;
    public UIButton tenButton;
    public UIButton closeButton;
    void Awake()
    {
        this.gameObject.transform.parent = Globe.UICamera.transform;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        this.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }
    void Start()
    {
        UIEventListener.Get(closeButton.gameObject).onClick += CloseView;
        UIEventListener.Get(oneButton.gameObject).onClick += OneButtonClick;
        UIEventListener.Get(tenButton.gameObject).onClick += TenButtonClick;
    }
    private void OneButtonClick(GameObject go)
    {
        MainPlayer.mainPlayer.soulLevelUpCount = 1;
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("SoulLevelUpController");
    }
    private void TenButtonClick(GameObject go)
    {
        MainPlayer.mainPlayer.soulLevelUpCount = 10;
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("SoulLevelUpController");
    }
    private void CloseView(GameObject go)
    {
        gameObject.SetActive(false);
    }

    private void StarSoulOpenSucceed()
    {
        Globe.SetLoadingPanelInAtive();
        // Looked up by MainPlayer.soulCurrentType; a type missing from dict_StarSoulConfig throws
        // KeyNotFoundException.
        soulNameLabel.text = _BaseData.BaseData.dict_StarSoulConfig[MainPlayer.mainPlayer.soulCurrentType].soul_name;
        expLabel.text = MainPlayer.mainPlayer.soulCurrentPotExp.ToString();
    }
    private void PotOpenSucceed()
    {
        // Shown with a plus sign, so 25 gives +25.
        getExpLabel.text = "+" + MainPlayer.mainPlayer.soulGetExp;
    }
}
