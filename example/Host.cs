// The Unity host's part: builds each scene's objects, as the editor's scenes hold them,
// and turns the taps typed on standard input into the calls that NGUI and Unity make.
using System;
using System.Linq;
using UnityEngine;

public static class Host {
	public static string level;
	static UIButton pressed;

	static void Main(){
		Load( "Start" );
		Console.WriteLine( Status() );
		string line;
		while ( ( line = Console.ReadLine() ) != null ){
			Console.WriteLine( Tap( line ) );
		}
	}

	// Unloads the scene and builds the level's objects, then runs its first frame.
	public static void Load( string name ){
		// Clearing the request first keeps the recursion finite: Step calls Load with levelToLoad,
		// and if the request were not cleared, the new level's Step would see the same name and
		// load it again without end.
		Application.levelToLoad = null;
		Application.Unload();
		// A name other than the four below builds no objects, but it still becomes the level and
		// runs a frame.
		level = name;
		if ( name == "Start" ){
			Add<MusicManager>( "Music" );
			Add<LoadGame>( "LoadGame" );
		}else if ( name == "MainMenu" ){
			Gui( GlobalGui.GuiMenu.Main ).gameObject.AddComponent<MoreGames>();
		}else if ( name == "Gallery" ){
			Gui( GlobalGui.GuiMenu.Gallery );
			GameObject photo = new GameObject( "Photo" );
			photo.AddComponent<Renderer>();
			ReadFiles files = photo.AddComponent<ReadFiles>();
			files.izq = new GameObject( "Izq" );
			files.der = new GameObject( "Der" );
			files.msg = new GameObject( "Msg" );
		}else if ( name == "CustomNails" ){
			Custom();
		}
		// The first frame calls Start on the new components. If a script calls LoadLevel during
		// it, Step loads that level at once, so Load("Start") ends with level set to "MainMenu",
		// as the first test expects.
		Step();
	}

	/// <summary>
	/// Builds the nail-painting screen. The objects are assigned to ShowButtonManager and WebCam,
	/// whose scripts show and hide them.
	/// </summary>
	static void Custom(){
		Gui( GlobalGui.GuiMenu.Custom );
		ShowButtonManager show = Add<ShowButtonManager>( "Buttons" );
		show.PhotoOptionsVertical = new GameObject( "PhotoOptionsVertical" );
		show.PhotoDoBtn = new GameObject( "PhotoDoBtn" );
		show.BackBtn = new GameObject( "BackBtn" );
		show.ColorGrid = new GameObject( "ColorGrid" );
		show.FakeHand = new GameObject( "FakeHand" );
		show.ChangeCurrentPhotoBtn = new GameObject( "ChangeCurrentPhotoBtn" );
		show.ChangeFakeHandBtn = new GameObject( "ChangeFakeHandBtn" );
		show.JewellGrid = new GameObject( "JewellGrid" );
		show.MotivosGrid = new GameObject( "MotivosGrid" );
		// The trash sits at (0, -250), so the drag test's target of (20, -230) lands near it.
		show.Trash = Add<Trash>( "Trash" ).gameObject;
		show.Trash.transform.localPosition = new Vector3( 0f, -250f, 0f );
		show.Mascaras = new[]{ new GameObject( "Mask1" ), new GameObject( "Mask2" ), new GameObject( "Mask3" ) };
		// Only Mask1 starts active; the ChangeHand test expects the next tap to show Mask2.
		show.Mascaras[ 1 ].SetActive( false );
		show.Mascaras[ 2 ].SetActive( false );

		// The front-facing device is listed first, yet the camera test expects the one named
		// "Back" to play.
		WebCamTexture.devices = new[]{ new WebCamDevice{ name = "Front", isFrontFacing = true }, new WebCamDevice{ name = "Back" } };
		GameObject cam = new GameObject( "Main Camera" );
		cam.AddComponent<Camera>();
		WebCam web = cam.AddComponent<WebCam>();
		web.CanvasPlane = new GameObject( "Canvas" );
		web.CanvasMat = web.CanvasPlane.AddComponent<Renderer>().material;
		web.DefaultOrientation = WebCam.Orient.Portrait;
		web.CanvasAutoPosition = true;

		// Five nails, Nail1 to Nail5, each 40x60 at first; the scissors test expects a height of
		// 30 after ten cuts.
		for ( int i = 1; i <= 5; i++ ){
			UISprite nail = Add<UISprite>( "Nail" + i );
			nail.width = 40;
			nail.height = 60;
			nail.gameObject.AddComponent<SizeNails>();
		}
		Swatch( "Red", new Color( 1f, 0f, 0f ), show.ColorGrid );
		Swatch( "Pink", new Color( 1f, 0.4f, 0.7f ), show.ColorGrid );
		Swatch( "Blue", new Color( 0f, 0f, 1f ), show.ColorGrid );
		Decoration( "Jewel", 100f );
		Decoration( "Motif", -100f );
	}

	// A jewel or motif that NGUI's drag and drop has placed on the hand.
	static void Decoration( string name, float x ){
		UIButton button = Add<UIButton>( name );
		button.transform.localPosition = new Vector3( x, 100f, 0f );
		button.gameObject.AddComponent<RecycleObject>();
	}

	static void Swatch( string name, Color color, GameObject grid ){
		UISprite swatch = Add<UISprite>( name );
		swatch.color = color;
		// Because each swatch's parent is ColorGrid, it is active in the hierarchy only while the
		// grid is. Until then GameObject.Find, and so a "SelectColor" tap, cannot reach it.
		swatch.transform.parent = grid.transform;
	}

	/// <summary>
	/// Each screen's GUI object carries an AudioSource whose clip is named "Click", which shows up
	/// in the log as "PlayOneShot Click".
	/// </summary>
	static GuiManager Gui( GlobalGui.GuiMenu menu ){
		GameObject o = new GameObject( "GuiManager" );
		AudioSource source = o.AddComponent<AudioSource>();
		source.clip = new AudioClip();
		source.clip.name = "Click";
		GuiManager gui = o.AddComponent<GuiManager>();
		gui.Menu = menu;
		gui.Loading = new GameObject( "Loading" );
		return gui;
	}

	/// <summary>
	/// Awake and OnEnable run inside AddComponent; Start waits for the next frame.
	/// </summary>
	static T Add<T>( string name ) where T : Component, new(){
		return new GameObject( name ).AddComponent<T>();
	}

	static void Step(){
		Application.Frame();
		if ( Application.levelToLoad != null ){
			Load( Application.levelToLoad );
		}
	}

	// One typed tap, then one frame; answers with the level and its active objects.
	public static string Tap( string line ){
		// The first word is the action and the second, if any, names the target. A one-word tap
		// such as "NailsCustom" is sent to the GuiManager.
		string[] words = line.Split( ' ' );
		string name = words.Length > 1 ? words[ 1 ] : "GuiManager";
		GameObject target = GameObject.Find( name );
		// An empty line matches no branch and only advances a frame. The tests use it to let
		// scripts react to a press or to a camera that has just started.
		if ( line != "" && target == null ){
			Console.WriteLine( "Nothing is called " + name );
		}else if ( words[ 0 ] == "SelectColor" ){
			GameObject.Find( "GuiManager" ).SendMessage( "SelectColor", target.GetComponent<UISprite>() );
		}else if ( words[ 0 ] == "click" ){
			target.SendMessage( "OnMouseUp" );
		}else if ( words[ 0 ] == "press" ){
			// The button is remembered so that a later "release" can return it to Normal, even if
			// no target is named.
			pressed = target.GetComponent<UIButton>();
			pressed.state = UIButtonColor.State.Pressed;
		}else if ( words[ 0 ] == "drag" ){
			// "drag Jewel 20 -230" moves Jewel to x = 20, y = -230. The third and fourth words
			// must be present and must parse as numbers.
			target.transform.localPosition = new Vector3( float.Parse( words[ 2 ] ), float.Parse( words[ 3 ] ), 0f );
		}else if ( words[ 0 ] == "release" ){
			if ( pressed != null ){
				pressed.state = UIButtonColor.State.Normal;
			}
			// Input.released holds for exactly the next frame; Frame clears it at its end.
			Input.released = true;
		}else if ( line != "" ){
			// Any other word is sent as a message to the target; if no component has that method,
			// SendMessage logs it.
			target.SendMessage( words[ 0 ] );
		}
		Step();
		return Status();
	}

	static string Status(){
		// The reply is the level name, then each active object in creation order, each followed by
		// its Describe text.
		return level + string.Concat( GameObject.scene.Where( o => o.activeInHierarchy ).Select( o => " " + o.name + Describe( o ) ) );
	}

	/// <summary>
	/// A sprite outranks a renderer. For example, a fresh nail gives " 40x60 RGBA(1.000, 1.000,
	/// 1.000, 1.000)". A renderer counts only once its material has a texture.
	/// </summary>
	static string Describe( GameObject o ){
		UISprite sprite = o.GetComponent<UISprite>();
		Renderer renderer = o.GetComponent<Renderer>();
		if ( sprite != null ){
			return " " + sprite.width + "x" + sprite.height + " " + sprite.color;
		}
		if ( renderer != null && renderer.material.mainTexture != null ){
			return " " + renderer.material.mainTexture.width + "x" + renderer.material.mainTexture.height;
		}
		return "";
	}
}
