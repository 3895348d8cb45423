/*
 * Fills one union battle record row. Type "1" shows as defence with a loss label, and any other
 * value shows as an attack with a gain label.
 */
using UnityEngine;

public class InitUnionRecordItemView : MonoBehaviour {
    public UILabel recoredType;
    public UILabel unionName;
    public UILabel result;
    public UILabel getGoldCount;
    public UILabel getOrLost;
    public UISprite typeSprite;

    // Use this for initialization
    void Start () {
	
	}
	
    public void Init ( string _type , string _name , int _result , int _gold ) {
        if ( _type == "1" ) {
            recoredType.text = "防守";
            getOrLost.text = "损失 : ";
            typeSprite.spriteName = "161017";
        } else {
            recoredType.text = "踢馆";
            getOrLost.text = "收益 : ";
            typeSprite.spriteName = "161018";
        }
        unionName.text = _name;
        // Any nonzero result counts as a win.
        if ( _result == 0 ) {
            result.text = "[009400]失败[-]";
        } else {
            result.text = "[009400]胜利[-]";
        }
        // A zero gold amount shows as "--" rather than 0.
        if ( _gold == 0 ) {
            getGoldCount.text = "--";
        } else {
            getGoldCount.text = _gold.ToString ();
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
