/*
 * Character creation screen: it gathers the name, sex and job into MainPlayer's temporary fields
 * and then asks the game core to create the character.
 */
using UnityEngine;
using _BaseData;

/// <summary>
/// 创建角色界面
/// </summary>
public class CreatCharView : MonoBehaviour
{
    public UIInput charNameInput;               //昵称
    public UIButton randomNameButton;           //随机昵称
    public UIToggle sexToggle;                  //性别
    public Transform jobButtons;                //职业按钮，按钮名为职业编号
    public UIButton creatCharButton;            //创建角色
    public UILabel errorLabel;                  //错误提示

    void Start()
    {
        UIEventListener.Get(randomNameButton.gameObject).onClick += RandomNameButtonClick;
        UIEventListener.Get(creatCharButton.gameObject).onClick += CreatCharButtonClick;
        foreach (Transform job in jobButtons)
        {
            UIEventListener.Get(job.gameObject).onClick += JobButtonClick;
        }
    }

    void JobButtonClick(GameObject sender)
    {
        // Each job button's name must parse as an integer, because the job number is read from the
        // name; a non-numeric name makes int.Parse throw.
        MainPlayer.mainPlayer.charJobTemp = int.Parse(sender.name);
    }

    void RandomNameButtonClick(GameObject sender)
    {
        // Random.Range with int bounds excludes the upper bound, so each draw falls in 0 to Count
        // − 1. Both dictionaries must therefore be keyed by those indices.
        charNameInput.value = BaseData.dict_familyname[Random.Range(0, BaseData.dict_familyname.Count)] + BaseData.dict_lastname[Random.Range(0, BaseData.dict_lastname.Count)];
    }

    void CreatCharButtonClick(GameObject sender)
    {
        MainPlayer.mainPlayer.charNameTemp = charNameInput.value;
        // A checked toggle stores 1 and an unchecked one stores 0. The job sent is whatever the
        // last job click stored.
        MainPlayer.mainPlayer.charSexTemp = sexToggle.value ? 1 : 0;
        Globe.gameCore.SendMessage("CreatCharController");
    }

    void ErrorOperete(string txt)
    {
        errorLabel.text = txt;
    }
}
