/*
 * Shows one coloured tip message, then destroys its own game object two seconds later.
 */
using System.Collections.Generic;
using UnityEngine;


public class OpereteTipsView : MonoBehaviour {


	public UILabel txtLabel;
	public UISprite bgSprite;

	public OpereteTipsView() {
	}

	void Start() {
	
	}

	public void OpereteStart(List<string> _list ) {
		// A list with fewer than two entries throws; "0" in the second entry gives red text,
		// anything else green.
		if (_list[1] == "0") {
			txtLabel.text = "[ff1e00]" + _list[0] + "[-]";
		} else {
			txtLabel.text = "[00ff00]" + _list[0] + "[-]";
		}
		Destroy(gameObject,2f);
	}

	void Update() {
	
	}

}
