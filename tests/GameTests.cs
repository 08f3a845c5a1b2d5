/*
 * Each test drives the game through Host.Tap, the way a player would, and checks the scene objects
 * and the captured console text. xUnit builds a new instance for each test. Its constructor points
 * persistent data at a fresh temporary folder, sends all console output, Debug.Log included, into
 * log, and loads Start, which leaves the game on the MainMenu. Dispose deletes the folder. The
 * helpers look objects up by name through GameObject.scene, so they also see inactive objects that
 * GameObject.Find skips.
 */
using System;
using System.IO;
using System.Linq;
using BigGustave;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one after another, as a user plays.
public class GameTests : IDisposable {
	/// <summary>
	/// Photos and screenshots that a test saves land here, so no test sees another's files.
	/// </summary>
	string dir = Directory.CreateTempSubdirectory().FullName;
	StringWriter log = new StringWriter();

	public GameTests(){
		Application.persistentDataPath = dir;
		Console.SetOut( log );
		Host.Load( "Start" );
	}

	public void Dispose(){
		Directory.Delete( dir, true );
	}

	static void Tap( params string[] taps ){
		foreach ( string tap in taps ){
			Host.Tap( tap );
		}
	}

	static GameObject Obj( string name ){
		// Destroyed objects leave the scene, so Last returns the newest object with this name,
		// even an inactive one.
		return GameObject.scene.Last( o => o.name == name );
	}

	static bool Shown( string name ){
		// This checks the object's own flag, not whether a parent hides it.
		return Obj( name ).activeSelf;
	}

	static UISprite[] Nails(){
		return GameObject.scene.Where( o => o.name.StartsWith( "Nail" ) ).Select( o => o.GetComponent<UISprite>() ).ToArray();
	}

	static Material Material( string name ){
		return Obj( name ).GetComponent<Renderer>().material;
	}

	static Texture Photo(){
		return Material( "Photo" ).mainTexture;
	}

	[Fact]
	public void StartOpensTheMainMenuAndKeepsTheMusic(){
		Assert.Equal( "MainMenu", Host.level );
		Assert.NotNull( Obj( "Music" ).GetComponent<MusicManager>() );
		Assert.Null( GameObject.Find( "LoadGame" ) );
	}

	[Fact]
	public void ButtonsMoveBetweenScreensBehindAnAdAndTheLoadingPopup(){
		foreach ( string[] move in new[]{ new[]{ "NailsCustom", "CustomNails" }, new[]{ "Back", "MainMenu" }, new[]{ "GalleryNails", "Gallery" } } ){
			// The loading popup is captured before the tap, because the tap replaces the whole
			// scene. The old object keeps the active flag the button gave it, while the new
			// screen's popup starts hidden.
			GameObject loading = Obj( "Loading" );
			// Clearing the log ensures the ad check applies to this move alone.
			log.GetStringBuilder().Clear();
			Tap( move[ 0 ] );
			Assert.True( loading.activeSelf );
			Assert.Contains( "AdMob: interstitial ad", log.ToString() );
			Assert.Equal( move[ 1 ], Host.level );
			Assert.False( Shown( "Loading" ) );
		}
	}

	[Fact]
	public void MoreGamesOpensTheStorePages(){
		Tap( "MoreGames", "Skate" );
		Assert.Contains( "OpenURL https://play.google.com/store/apps/developer?id=Mitato", log.ToString() );
		Assert.Contains( "OpenURL https://play.google.com/store/apps/details?id=com.Mitato.SkateExtreme", log.ToString() );
	}

	[Fact]
	public void GalleryBrowsesTheSavedPhotos(){
		Tap( "GalleryNails" );
		Assert.True( Shown( "Msg" ) && !Shown( "Izq" ) && !Shown( "Der" ) );

		foreach ( int size in new[]{ 10, 20, 30 } ){
			using ( FileStream f = File.Create( Path.Combine( dir, size + ".png" ) ) ){
				PngBuilder.Create( size, 5, false ).Save( f );
			}
		}
		// The width helper reads each file's size back from its name, so the checks hold in
		// whatever order GetFiles lists the files.
		string[] files = Directory.GetFiles( dir + "/", "*.png" );
		Func<int, int> width = i => int.Parse( Path.GetFileNameWithoutExtension( files[ i ] ) );
		// The gallery reads the folder when it loads, so the screen is reopened after the files
		// are written.
		Tap( "Back", "GalleryNails" );
		Assert.Equal( width( 0 ), Photo().width );
		Assert.True( !Shown( "Msg" ) && !Shown( "Izq" ) && Shown( "Der" ) );
		Tap( "DER" );
		Assert.Equal( width( 1 ), Photo().width );
		Assert.True( Shown( "Izq" ) && Shown( "Der" ) );
		Tap( "DER" );
		Assert.Equal( width( 2 ), Photo().width );
		Assert.True( Shown( "Izq" ) && !Shown( "Der" ) );
		Tap( "IZQ", "click Photo" );
		Assert.Equal( width( 1 ), Photo().width );
		Assert.Contains( "OpenURL " + files[ 1 ], log.ToString() );
	}

	[Fact]
	public void CameraTakesThePhotoOfTheHand(){
		Tap( "NailsCustom", "PhotoOptions" );
		Assert.True( Shown( "PhotoOptionsVertical" ) );
		// The empty tap gives the camera the extra frame it needs before it delivers 640x480
		// frames.
		Tap( "PhotoStart", "" );
		WebCamTexture camera = (WebCamTexture)Material( "Canvas" ).mainTexture;
		Assert.True( camera.isPlaying );
		Assert.Equal( "Back", camera.deviceName );
		Assert.Equal( 0.75f, Material( "Canvas" ).mainTextureScale.x );
		Assert.True( Shown( "PhotoDoBtn" ) && !Shown( "FakeHand" ) );
		Tap( "PhotoDo" );
		Assert.False( camera.isPlaying );
		Assert.True( Shown( "ChangeFakeHandBtn" ) );
		Tap( "ChangeFakeHand" );
		Assert.True( Shown( "FakeHand" ) && Shown( "ChangeCurrentPhotoBtn" ) && !Shown( "ChangeFakeHandBtn" ) );
		Tap( "ChangeCurrentPhoto" );
		Assert.True( !Shown( "FakeHand" ) && !Shown( "ChangeCurrentPhotoBtn" ) && Shown( "ChangeFakeHandBtn" ) );
	}

	[Fact]
	public void PhotoSaveWritesTheScreenToTheGalleryOnEveryVisit(){
		Tap( "NailsCustom", "PhotoSave" );
		string saved = Assert.Single( Directory.GetFiles( dir, "Picture*.png" ) );
		using ( FileStream f = File.OpenRead( saved ) ){
			Png png = Png.Open( f );
			// 960x1600 is the 480x800 screen times a superSize of 2.
			Assert.Equal( 960, png.Width );
			Assert.Equal( 1600, png.Height );
		}
		Assert.True( Shown( "BackBtn" ) );
		Tap( "GalleryNails" );
		Assert.Equal( 1600, Photo().height );

		// After the first picture is deleted, a second visit saves again, so exactly one file is
		// found once more.
		File.Delete( saved );
		Tap( "Back", "NailsCustom", "PhotoSave" );
		Assert.Single( Directory.GetFiles( dir, "Picture*.png" ) );
	}

	[Fact]
	public void ChangeHandGoesRoundTheMasks(){
		Tap( "NailsCustom" );
		// The order wraps around: the third ChangeHand brings back Mask1.
		foreach ( string mask in new[]{ "Mask2", "Mask3", "Mask1" } ){
			Tap( "ChangeHand" );
			Assert.Equal( new[]{ mask }, new[]{ "Mask1", "Mask2", "Mask3" }.Where( Shown ) );
		}
	}

	[Fact]
	public void ScissorsShortenTenTimesThenLengthenAndTheFileNarrows(){
		Tap( "NailsCustom" );
		Tap( Enumerable.Repeat( "Tijeras", 10 ).ToArray() );
		Assert.All( Nails(), nail => Assert.Equal( 30, nail.height ) );
		Tap( "Tijeras", "Lima" );
		Assert.All( Nails(), nail => Assert.Equal( new[]{ 38, 33 }, new[]{ nail.width, nail.height } ) );
	}

	[Fact]
	public void GridsOpenAndASwatchPaintsTheNails(){
		Tap( "NailsCustom", "Pintura" );
		Assert.True( Shown( "ColorGrid" ) );
		Tap( "SelectColor Blue" );
		Assert.False( Shown( "ColorGrid" ) );
		Assert.All( Nails(), nail => Assert.Equal( new Color( 0f, 0f, 1f ), nail.color ) );
		foreach ( string[] grid in new[]{ new[]{ "Motivo", "SelectMotivo", "MotivosGrid" }, new[]{ "Joya", "SelectJewel", "JewellGrid" } } ){
			Tap( grid[ 0 ] );
			Assert.True( Shown( grid[ 2 ] ) );
			Tap( grid[ 1 ] );
			Assert.False( Shown( grid[ 2 ] ) );
		}
	}

	[Fact]
	public void ADecorationDraggedOntoTheTrashIsRemoved(){
		// The empty tap runs a frame with the button still pressed, which shows the trash; after
		// "release" a further frame hides it.
		Tap( "NailsCustom", "press Jewel", "" );
		Assert.True( Shown( "Trash" ) );
		Tap( "release", "" );
		Assert.False( Shown( "Trash" ) );
		Assert.NotNull( GameObject.Find( "Jewel" ) );
		// Dropping near the trash at (0, -250) destroys the jewel, and Find then returns null.
		Tap( "press Jewel", "drag Jewel 20 -230", "" );
		Assert.Null( GameObject.Find( "Jewel" ) );
		Assert.False( Shown( "Trash" ) );
	}

	[Fact]
	public void AToolButtonPlaysTheClick(){
		Tap( "NailsCustom", "Lima" );
		Assert.Contains( "PlayOneShot Click", log.ToString() );
	}

	[Fact]
	public void TheHostSaysWhatItCannotDoAndGoesOn(){
		// None of these taps stops the run. An unknown name and an unanswered message are logged.
		// The test also expects a script exception in this sequence; Component.Call logs it by
		// type name, and the later "Back" still brings the game to MainMenu.
		Tap( "press Nobody", "Nonsense", "GalleryNails", "click Photo", "Back" );
		Assert.Contains( "Nothing is called Nobody", log.ToString() );
		Assert.Contains( "SendMessage Nonsense has no receiver!", log.ToString() );
		Assert.Contains( "IndexOutOfRangeException", log.ToString() );
		Assert.Equal( "MainMenu", Host.level );
		// A second word names the target explicitly; here it is the same GuiManager a one-word tap
		// would use.
		Tap( "NailsCustom GuiManager" );
		Assert.Equal( "CustomNails", Host.level );
	}
}
