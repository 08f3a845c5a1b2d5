/*
 * Tints a nail sprite each tick and steps its size back and forth on the Tijeras and Lima events.
 * The height and width each keep their own counter and direction.
 */
using UnityEngine;

public class SizeNails : MonoBehaviour {
	UISprite Nail;
	int counter = 0;
	int part = 3;
	int count = 9;
	bool cut = true;

	int counterW = 0;
	int partW = 2;
	int countW = 5;
	bool cutW = true;

	// Use this for initialization
	void Start () {
		Nail = GetComponent<UISprite>();

		GlobalGui.ChangeSizeHEvent += ChangeSizeHeight;
		GlobalGui.ChangeSizeWEvent += ChangeSizeWidth;
	}

	void FixedUpdate(){
		Nail.color = GlobalGui.currentColor;
	}

	void ChangeSizeHeight(){
		// Trace: the first 10 calls (counter 0 to 9) each subtract 3, for 30 in total. After that,
		// the reset and increment leave counter at 1, so later runs are 9 calls of 3, or 27,
		// alternating between growing and shrinking.
		if ( counter <= count ){
			if ( cut ){
				Nail.height -= part;
			}else{
				Nail.height += part;
			}
			
			if ( counter == count ){
				if ( cut ){
					cut = false;
				}else{
					cut = true;
				}
				counter = 0;
			}
			counter ++;
		}
	}

	void ChangeSizeWidth(){
		// Same scheme: the first run is 6 shrinks of 2, then runs of 5 steps alternate.
		if ( counterW <= countW ){
			if ( cutW ){
				Nail.width -= partW;
			}else{
				Nail.width += partW;
			}
			
			if ( counterW == countW ){
				if ( cutW ){
					cutW = false;
				}else{
					cutW = true;
				}
				counterW = 0;
			}
			counterW ++;
		}
	}

	void OnDisable(){
		GlobalGui.ChangeSizeHEvent -= ChangeSizeHeight;
		GlobalGui.ChangeSizeWEvent -= ChangeSizeWidth;
	}
}
