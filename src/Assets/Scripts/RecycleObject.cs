/*
 * Lets a pressed UI item be dragged onto the trash, where it is destroyed. Pressing shows the
 * trash, and releasing the mouse hides it.
 */
using UnityEngine;

public class RecycleObject : MonoBehaviour {
	UIButton currentObject;
	Vector3 TrashPos;
	// Use this for initialization
	void Start () {
		currentObject = GetComponent<UIButton>();
	}
	
	// Update is called once per frame
	void Update () {
		if ( currentObject.state == UIButtonColor.State.Pressed ){
			GlobalGui.ShowTrash = true;
		}

		if ( Input.GetMouseButtonUp( 0 ) && GlobalGui.ShowTrash ){
			GlobalGui.ShowTrash = false;
		}

		// Example: TrashPos at (0, -250) and the item at (30, -220) are within 40 on both axes, so
		// the item is destroyed.
		if ( GlobalGui.TrashPos.x + 40 > transform.localPosition.x && GlobalGui.TrashPos.x - 40 < transform.localPosition.x ){
			if ( GlobalGui.TrashPos.y + 40 > transform.localPosition.y && GlobalGui.TrashPos.y - 40 < transform.localPosition.y ){		
				GlobalGui.ShowTrash = false;
				GameObject.Destroy( gameObject );
			}
		}
	}
}
