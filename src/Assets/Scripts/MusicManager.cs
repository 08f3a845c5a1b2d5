/*
 * Keeps this GameObject, and every component on it, alive across scene loads.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	void Awake(){
		DontDestroyOnLoad( gameObject );
	}
}
