/*
 * Fills a plunder result panel. Awake places it under the UI camera at a fixed offset.
 * InitPlunSuccessView then copies the defeated opponent and the plunder rewards from
 * MainPlayer.mainPlayer into the labels. A reward row with a zero amount is hidden, and the
 * donation row is moved when the spar row is hidden.
 */
using UnityEngine;

public class PlundSuccess : MonoBehaviour {

    public UILabel contentlabel;
    public Transform incometrans;
    public UILabel getGold;
    public UILabel getSpar;
    public UILabel getDonate;

    void Awake()
    {
        // Parenting under Globe.UICamera and resetting rotation and scale puts the panel in UI
        // space; y -38 shifts it below centre.
        this.gameObject.transform.parent=Globe.UICamera.transform;
        this.gameObject.transform.localRotation=Quaternion.Euler(0,0,0);
        this.gameObject.transform.localPosition=new Vector3(0,-38,0);
        this.gameObject.transform.localScale=Vector3.one;
    }

    public void InitPlunSuccessView() {
        // Clearing first matters because every later line appends with +=, so repeated calls would
        // otherwise stack text.
        contentlabel.text=string.Empty;
        contentlabel.text += "[fff4eb]击败玩家："+MainPlayer.mainPlayer.plunderCharBase.charName+"\n";

        //填充公会信息
        if(MainPlayer.mainPlayer.plunderCharBase.unionname==null)
        {
            contentlabel.text+="[fff4eb]所属公会：无\n";
        }else
        {
            contentlabel.text += "[fff4eb]所属公会：" + MainPlayer.mainPlayer.plunderCharBase.unionname + "\n";
        }
        contentlabel.text += "[fff4eb]战斗力：" + MainPlayer.mainPlayer.plunderCharBase.tactical.ToString() + "\n";
        contentlabel.text += "[fff4eb]正义值：" + MainPlayer.mainPlayer.plunderCharBase.justice_value.ToString();

        getGold.text=MainPlayer.mainPlayer.accountInfo.goldAdd.ToString();
        if(MainPlayer.mainPlayer.plunderData.getSpar==0)
        {
            getSpar.transform.parent.gameObject.SetActive(false);
        }else
        {
            getSpar.transform.parent.gameObject.SetActive(true);
            getSpar.text=MainPlayer.mainPlayer.plunderData.getSpar.ToString();
        }
        if(MainPlayer.mainPlayer.plunderData.getUnionDonate==0)
        {
            getDonate.transform.parent.gameObject.SetActive(false);
        }else if(MainPlayer.mainPlayer.plunderData.getUnionDonate!=0)
        {
            getDonate.text=MainPlayer.mainPlayer.plunderData.getUnionDonate.ToString();
            getDonate.transform.parent.gameObject.SetActive(true);
            if(MainPlayer.mainPlayer.plunderData.getSpar==0)
            {
                // With the spar row hidden, the donation row sits at x -118; otherwise it sits at
                // x 4.87 beside the spar row.
                getDonate.transform.parent.localPosition=new Vector3(-118,9,0);
            }else
            {
                getDonate.transform.parent.localPosition=new Vector3(4.87f,9,0);
            }
        }
    }
}
