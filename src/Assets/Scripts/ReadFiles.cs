/*
 * Shows saved PNG images in a gallery, one at a time on this object's material. Start subscribes
 * LoadInWindow to the arrow event. Each step moves the shared index, shows or hides the arrows at
 * the ends, and reloads the image. Clicking the image opens the file.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ReadFiles : MonoBehaviour {
	string[] filePaths;
	public GameObject izq;
	public GameObject der;
	public GameObject msg;
	public bool pc;

	void Start () {
		GlobalGui.CurrentImageGallery = 0;
		GlobalGui.ChangeImageGallery += LoadInWindow;
		StartCoroutine( load_image( GlobalGui.CurrentImageGallery) );
		LoadInWindow( 0 );
	}

	IEnumerator load_image(int index) {
		// This stretches the quad to the screen aspect; for example, 1920/1080 gives a Y scale of
		// about 1.78.
		float correctSize = (float)Screen.height / Screen.width;
		transform.localScale = new Vector3( 1f, correctSize, 1f);

		if ( pc ){
			filePaths = Directory.GetFiles("C:\\Users\\DevUser\\Documents\\Nails2", "*.png" );
		}else{
			filePaths = Directory.GetFiles( Application.persistentDataPath + "/", "*.png" );
		}
		
		// With no PNGs, the empty message replaces both arrows.
		if (filePaths.Length < 1) {
			msg.SetActive( true );
			der.SetActive( false );
			izq.SetActive( false );
		}else{
			msg.SetActive( false );
			WWW www = new WWW("file://" + filePaths[index]);		
			yield return www;
			Texture2D new_texture = new Texture2D(Screen.width, Screen.width);
			www.LoadImageIntoTexture(new_texture);
			renderer.material.mainTexture = new_texture;
		}
	}

	void LoadInWindow( int index ){
		GlobalGui.CurrentImageGallery = GlobalGui.CurrentImageGallery + index;
		
		// Example: with 3 files, stepping from 1 to 2 reaches Length-1 and hides the right arrow.
		if ( GlobalGui.CurrentImageGallery == filePaths.Length-1 ){
			der.SetActive( false );
		}else{
			der.SetActive( true );
		}
		
		if ( GlobalGui.CurrentImageGallery == 0 ){
			izq.SetActive( false );
		}else{
			izq.SetActive( true );
		}

		StartCoroutine( load_image( GlobalGui.CurrentImageGallery ) );
	}

	void OpenImage( int index ){
		Application.OpenURL( filePaths[ index ] );
	}

	void OnMouseUp(){
		OpenImage( GlobalGui.CurrentImageGallery );
	}
	
	void OnDisable(){
		GlobalGui.ChangeImageGallery -= LoadInWindow;
	}
}
