/*
 * Clicking this object hides its parent, leaving the parent in the scene rather than destroying
 * it.
 */
using UnityEngine;

public class DestoryGameObject : MonoBehaviour
{

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += SetActiveFalse;
    }
    void SetActiveFalse(GameObject sender)
    {
        sender.transform.parent.gameObject.SetActive(false);
    }
	
}
