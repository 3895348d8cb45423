/*
 * On Android and iPhone only, fits this object's NGUI texture, sprite or panel to the device
 * screen at start. The GameObject's name picks the rule: the main background takes full screen
 * height, the panel's rect covers the whole screen, cloud textures scale their height from a
 * 720-pixel base, and any other texture or sprite takes full height with its width kept to the
 * reference aspect stored on MainPlayer.
 */
using UnityEngine;

public class ChangeBackGroundScale : MonoBehaviour {

    // Use this for initialization
    void Start () {

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            UITexture tx = new UITexture();
            UISprite sprite = new UISprite();
            if (gameObject.GetComponent<UITexture>() != null)
            {
                tx = gameObject.GetComponent<UITexture>();
            }
            else
            {
                sprite = gameObject.GetComponent<UISprite>();
            }
            if (gameObject.name == "MainBackGround")
            {
                tx.height = Screen.height;
            }
            else if (gameObject.name == "Panel")
            {
                gameObject.GetComponent<UIPanel>().SetRect(0, 0, Screen.width, Screen.height);
            }
            else if (gameObject.name == "cloudTexture1" || gameObject.name == "cloudTexture2")
            {
                if (Screen.height != 720)
                {
                    // For a 1080-pixel-high screen: 1080 * 396 / 720 = 594, plus 107 gives 701.
                    tx.height = ((int)Mathf.Ceil(Screen.height * 396 / 720.0f)) + 107;
                }
            }
            else if (gameObject.GetComponent<UITexture>() != null)
            {
                tx.height = Screen.height;
                // Width keeps the reference aspect, so a 1280 by 720 reference on a
                // 1080-pixel-high screen gives a width of 1920.
                tx.width = (int)Mathf.Ceil(MainPlayer.mainPlayer.screenWidth * Screen.height / (float)MainPlayer.mainPlayer.screenHeight);
            }
            else
            {
                sprite.height = Screen.height;
                sprite.width = (int)Mathf.Ceil(MainPlayer.mainPlayer.screenWidth * Screen.height / (float)MainPlayer.mainPlayer.screenHeight);
            }
        }
    }
}
