using UnityEngine;

public class CloseShowFight : MonoBehaviour {
    // Use this for initialization
	void Start () {
	}
	
   void OnClick()
    { 
        if (gameObject.name == "Texture")
        {
            Globe.gameCore.SendMessage("ShowStoryComplete");
            Destroy(transform.parent.gameObject);
        }
        else {
            Destroy(transform.parent.gameObject); 
        }
	}
	// Update is called once per frame
	void Update () {
	
	}
}
