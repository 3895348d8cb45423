/*
 * Fills one shop entry from a MallConf (icon, name, description and price) and shows the recommend
 * marks when isrecommend is 1.
 */
using UnityEngine;
using _BaseData;

public class InitMallItemView : MonoBehaviour {

    public GameObject recommendeBuy;

    public UISprite icon;

    public UILabel name;

    public UILabel describe;

    public UILabel needRMB;

    public GameObject magicTex;
	// Use this for initialization
	void Start () {
	
	}

    public void InitView ( MallConf mallData )
    {
        if (mallData.isrecommend == 1)
        {
            recommendeBuy.SetActive(true);
            magicTex.SetActive(true);
        }
        else
        {
            recommendeBuy.SetActive(false);
        }
        icon.spriteName = mallData.icon;
        name.text = mallData.mall_name;
        describe.text = mallData.describe;
        // need_rmb is followed by "元" (yuan), so 6 becomes "6元".
        needRMB.text = mallData.need_rmb + "元";
    }
}
