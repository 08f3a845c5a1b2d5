using UnityEngine;

public class Trash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Publishes this position for RecycleObject's distance check, which compares local
		// positions.
		GlobalGui.TrashPos = transform.localPosition;
	}
}
