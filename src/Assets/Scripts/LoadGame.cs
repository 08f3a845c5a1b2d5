/*
 * Boot scene script that loads the MainMenu scene as soon as it starts.
 */
using UnityEngine;

public class LoadGame : MonoBehaviour {
	void Start () {
		Application.LoadLevel("MainMenu");
	}
}
