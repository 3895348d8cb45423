/*
 * Shows one donation-ranking row with the name and donate amount as text, drawing ranks 1 to 3 as
 * medal sprites and every other rank as a number.
 */
using UnityEngine;

public class InitDonateRankView : MonoBehaviour {

    public UISprite rankSprite;

    public UILabel rankLabel;

    public UILabel rankName;

    public UILabel rankDonate;
	// Use this for initialization
	void Start () {
	    
	}

    public void Init ( int _rank , string _name , int _donate )
    {
        rankName.text = _name;
        rankDonate.text = _donate.ToString();
        // Each branch toggles both rankSprite and rankLabel, so exactly one of them is visible.
        // Any rank outside 1–3, including 0 or negatives, falls through to the numeric label.
        if (_rank == 1)
        {
            rankSprite.gameObject.SetActive(true);
            rankSprite.spriteName = "champion";
            rankLabel.gameObject.SetActive(false);
        }
        else if (_rank == 2)
        {
            rankSprite.gameObject.SetActive(true);
            rankSprite.spriteName = "silver_winner";
            rankLabel.gameObject.SetActive(false);
        }
        else if (_rank == 3)
        {
            rankSprite.gameObject.SetActive(true);
            rankSprite.spriteName = "third_winner";
            rankLabel.gameObject.SetActive(false);
        }
        else
        {
            rankSprite.gameObject.SetActive(false);
            rankLabel.gameObject.SetActive(true);
            rankLabel.text = _rank.ToString();
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
