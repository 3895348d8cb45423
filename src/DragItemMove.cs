/*
 * When a dragged UI sprite is released, it is placed into the slot under the cursor if that slot
 * is named soulItemContain.
 */
using UnityEngine;

public class DragItemMove : UIDragDropItem
{
    protected override void OnDragDropRelease(GameObject surface)
    {
        gameObject.GetComponent<UISprite>().depth = 50;
		// Casts a physics ray from the main camera through the mouse position, so only objects
		// with colliders can be found.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit raycastHit;
		if (Physics.Raycast(ray, out raycastHit))
		{
			GameObject soulItemContain = raycastHit.collider.gameObject;
            Debug.Log(soulItemContain.name);
			if (soulItemContain.name == "soulItemContain")
			{
				// On a match the item is reparented, centred in the slot and resized to 40 by 40.
				gameObject.transform.parent = soulItemContain.transform;
                gameObject.transform.localPosition = new Vector3(0, 0, 0);
                gameObject.GetComponent<UISprite>().width = 40;
				gameObject.GetComponent<UISprite>().height = 40;
				
			}
		}
        // Turns the item's collider back on after the drop so later raycasts can hit it again.
        if (gameObject.collider.enabled==false)
        {
            gameObject.collider.enabled=true;
        }
    }
}
