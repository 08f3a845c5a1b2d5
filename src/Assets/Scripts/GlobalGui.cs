/*
 * Holds UI state shared across scenes and turns button presses into state changes. The static
 * GlobalGui stores the flags, and its currentButton setter is the one dispatcher: it flips flags,
 * shows ads, loads scenes and raises events. GuiManager is the component that UI buttons call:
 * each handler only assigns currentButton, and Start resets every flag and subscribes the loading
 * popup and click sound. Other scripts either poll the flags every FixedUpdate or subscribe to the
 * events.
 */
using UnityEngine;

public static class GlobalGui {
	public static bool PhotoOptionsShow;
	public static bool PhotoDoShow;
	public static bool BackShow;
	public static bool ShowColorGrid;
	public static bool HandFakeShow;
	public static bool ChangeCurrentPhoto;
	public static bool ChangeFakeHand;
	public static bool ShowJewelsGrid;
	public static bool ShowMotivosGrid;
	public static bool ShowTrash;
	public static AudioClip clip;
	public static Vector3 TrashPos;
	public static int CurrentImageGallery;
	public static int HandMask;

	public static Color currentColor;

	/// <summary>
	/// These events are raised with no null check, so each must have at least one subscriber when
	/// raised or the call throws a NullReferenceException.
	/// </summary>
	public delegate void ActivatorEventHandler();
	public static event ActivatorEventHandler CaptureEvent;
	public static event ActivatorEventHandler ChangeEvent;
	public static event ActivatorEventHandler ChangeSizeHEvent;
	public static event ActivatorEventHandler ChangeSizeWEvent;
	public static event ActivatorEventHandler ShowLoad;
	public static event ActivatorEventHandler PlaySound;
	
	/// <summary>
	/// The setter raises ShowLoad only on true; setting false just stores the value, and
	/// GuiManager.FixedUpdate then hides the popup by polling.
	/// </summary>
	public static bool ShowLoading
	{
		get{
			return showLoading;
		}
		set {
			showLoading = value;
			if ( value ){
				ShowLoad();
			}
		}
	}

	static bool showLoading;

	/// <summary>
	/// Polled by WebCam: CamStart, once true, makes it create and start the camera; CamPlay false
	/// pauses the feed and true resumes it.
	/// </summary>
	public static bool CamStart;
	public static bool CamPlay;

	public enum GuiButton{
		Izq,
		Der,
		Back,
		NailsCustom,
		GalleryNails,
		PhotoOptions,
		PhotoStart,
		PhotoDo,
		PhotoSave,
		ChangeHand,
		Tijeras,
		Lima,
		Pintura,
		Motivo,
		Joya,
		ChangeCurrentPhoto,
		ChangeFakeHand
	};

	public enum GuiMenu{
		Main,
		Gallery,
		Custom
	};

	public static GuiMenu currentMenu;

	static GuiButton cButton;
	/// <summary>
	/// The argument is a step of +1 or -1 that ReadFiles adds to CurrentImageGallery.
	/// </summary>
	public delegate void CountEventHandler(int num);
	public static event CountEventHandler ChangeImageGallery;

	/// <summary>
	/// Every assignment runs its case, even if the value is unchanged, because the setter does not
	/// compare with the previous button.
	/// </summary>
	public static GuiButton currentButton{
		get{ return cButton;}
		set {
			cButton = value;
			switch(value){
				case GuiButton.Der:
					ChangeImageGallery(1);
					break;
				case GuiButton.Izq:
					ChangeImageGallery(-1);
					break;
				// ShowLoading is set before LoadLevel so the loading popup is activated before the
				// scene switches.
				case GuiButton.Back:
					AdmobAd.Instance().ShowInterstitialAd();
					ShowLoading = true;
					Application.LoadLevel("MainMenu");
					break;
				case GuiButton.NailsCustom:
					AdmobAd.Instance().ShowInterstitialAd();
					ShowLoading = true;
					Application.LoadLevel("CustomNails");
					break;
				case GuiButton.GalleryNails:
					AdmobAd.Instance().ShowInterstitialAd();
					ShowLoading = true;
					Application.LoadLevel("Gallery");
					break;
				case GuiButton.PhotoOptions:
					ShowJewelsGrid = false;
					ShowMotivosGrid = false;
					ShowColorGrid = false;
					PhotoOptionsShow = true;
					PlaySound();
					break;
				// Clears the grids, shows the shutter button, starts and plays the camera, and
				// hides the fake hand.
				case GuiButton.PhotoStart:
					ShowJewelsGrid = false;
					ShowMotivosGrid = false;
					ShowColorGrid = false;
					PhotoDoShow = true;
					CamStart = true;
					CamPlay = true;
					HandFakeShow = false;
					ChangeFakeHand = false;
					ChangeCurrentPhoto = false;
					PlaySound();
					break;
				// CamPlay false makes WebCam stop the texture and freeze the last frame; the
				// ChangeFakeHand button then appears.
				case GuiButton.PhotoDo:
					PhotoOptionsShow = false;
					PhotoDoShow = false;
					ChangeFakeHand = true;
					CamPlay = false;
					PlaySound();
					break;
				// CaptureEvent is handled by WebCam.Capture, which takes the screenshot.
				case GuiButton.PhotoSave:
					PhotoOptionsShow = false;
					ShowJewelsGrid = false;
					ShowMotivosGrid = false;
					ShowColorGrid = false;
					CaptureEvent();
					PlaySound();
					break;
				// ChangeEvent is handled by ShowButtonManager.ChangeMask, which advances to the
				// next hand mask.
				case GuiButton.ChangeHand:
					PhotoOptionsShow = false;
					ShowJewelsGrid = false;
					ShowMotivosGrid = false;
					ShowColorGrid = false;
					ChangeEvent();
					PlaySound();
					break;
				// The Tijeras and Lima cases raise the events that SizeNails uses to step nail
				// height and width.
				case GuiButton.Tijeras:
					PhotoOptionsShow = false;
					ShowJewelsGrid = false;
					ShowMotivosGrid = false;
					ShowColorGrid = false;
					ChangeSizeHEvent();
					PlaySound();
					break;
				case GuiButton.Lima:
					PhotoOptionsShow = false;
					ShowJewelsGrid = false;
					ShowMotivosGrid = false;
					ShowColorGrid = false;
					ChangeSizeWEvent();
					PlaySound();
					break;
				// Pintura, Motivo and Joya each set their own grid and clear the other two, so
				// these cases leave at most one grid flagged.
				case GuiButton.Pintura:
					AdmobAd.Instance().ShowInterstitialAd();
					PhotoOptionsShow = false;
					ShowJewelsGrid = false;
					ShowMotivosGrid = false;
					ShowColorGrid = true;
					PlaySound();
					break;
				case GuiButton.Motivo:
					AdmobAd.Instance().ShowInterstitialAd();
					PhotoOptionsShow = false;
					ShowJewelsGrid = false;
					ShowColorGrid = false;
					ShowMotivosGrid = true;
					PlaySound();
					break;
				case GuiButton.Joya:
					AdmobAd.Instance().ShowInterstitialAd();
					PhotoOptionsShow = false;
					ShowMotivosGrid = false;
					ShowColorGrid = false;
					ShowJewelsGrid = true;
					PlaySound();
					break;
				// ChangeCurrentPhoto and ChangeFakeHand are mirror cases: each hides its own
				// button, shows the other one and switches the fake hand off or on.
				case GuiButton.ChangeCurrentPhoto:
					PhotoOptionsShow = false;
					ShowJewelsGrid = false;
					ShowMotivosGrid = false;
					ShowColorGrid = false;
					ChangeCurrentPhoto = false;
					ChangeFakeHand = true;
					HandFakeShow = false;
					PlaySound();
					break;
				case GuiButton.ChangeFakeHand:
					PhotoOptionsShow = false;
					ShowJewelsGrid = false;
					ShowMotivosGrid = false;
					ShowColorGrid = false;
					ChangeCurrentPhoto = true;
					ChangeFakeHand = false;
					HandFakeShow = true;
					PlaySound();
					break;
			}
		}
	}
}

/// <summary>
/// Scene component that UI buttons call. It seeds GlobalGui and hosts the loading popup and the
/// click sound.
/// </summary>
public class GuiManager : MonoBehaviour {
	public GlobalGui.GuiMenu Menu;
	public GameObject Loading;

	// Use this for initialization
	void Start () {
		// Static fields outlive scene loads, so every flag is reset here when a scene starts.
		GlobalGui.currentMenu = Menu;
		GlobalGui.HandMask = 0;
		GlobalGui.PhotoOptionsShow = false;
		GlobalGui.PhotoDoShow = false;
		GlobalGui.BackShow = true;
		GlobalGui.ShowColorGrid = false;
		// White is the starting tint, so nails keep their sprite colors until a color is picked.
		GlobalGui.currentColor = new Color( 1f, 1f, 1f );
		GlobalGui.HandFakeShow = true;
		GlobalGui.ChangeCurrentPhoto = false;
		GlobalGui.ChangeFakeHand = false;
		GlobalGui.CurrentImageGallery = 0;
		GlobalGui.ShowLoading = false;
		GlobalGui.ShowTrash = false;
		// Default trash position is (0, -250, 0); Trash.Start replaces it with the trash object's
		// own local position.
		GlobalGui.TrashPos = Vector3.zero;
		GlobalGui.TrashPos.y = -250;
		GlobalGui.ShowJewelsGrid = false;
		GlobalGui.ShowMotivosGrid = false;
		// Both subscriptions are removed in OnDisable, so disabled or unloaded managers are not
		// called.
		GlobalGui.ShowLoad += ShowLoadPopUP;
		// The click sound is taken from the AudioSource on this GameObject.
		GlobalGui.clip = audio.clip;
		GlobalGui.PlaySound += PlayClip;
	}

	/// <summary>
	/// The popup is shown by the ShowLoad event but hidden here by polling once ShowLoading is
	/// false.
	/// </summary>
	void FixedUpdate(){
		if ( !GlobalGui.ShowLoading ){
			Loading.SetActive( false );
		}
	}

	/// <summary>
	/// Each button handler only assigns currentButton, and the setter does the work.
	/// </summary>
	public void IZQ( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.Izq;
	}

	public void DER( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.Der;
	}

	public void Back( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.Back;
	}

	public void NailsCustom( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.NailsCustom;
	}

	public void GalleryNails( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.GalleryNails;
	}

	public void PhotoOptions( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.PhotoOptions;
	}

	public void PhotoStart( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.PhotoStart;
	}

	public void PhotoDo( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.PhotoDo;
	}

	public void PhotoSave( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.PhotoSave;
	}

	public void ChangeHand( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.ChangeHand;
	}

	public void Tijeras( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.Tijeras;
	}

	public void Lima( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.Lima;
	}

	public void Pintura( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.Pintura;
	}

	public void Motivo( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.Motivo;
	}

	public void Joya( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.Joya;
	}

	public void ChangeCurrentPhoto( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.ChangeCurrentPhoto;
	}

	public void ChangeFakeHand( ){
		GlobalGui.currentButton = GlobalGui.GuiButton.ChangeFakeHand;
	}

	/// <summary>
	/// The picked sprite's color becomes the shared tint, which SizeNails copies onto the nail
	/// every FixedUpdate.
	/// </summary>
	public void SelectColor( UISprite spr){
		GlobalGui.currentColor = spr.color;
		GlobalGui.ShowColorGrid = false;
	}

	/// <summary>
	/// Closing the motif or jewel grid is the only effect here.
	/// </summary>
	public void SelectMotivo(  ){
		GlobalGui.ShowMotivosGrid = false;
	}

	public void SelectJewel(){
		GlobalGui.ShowJewelsGrid = false;
	}

	public void ShowLoadPopUP(){
		Loading.SetActive(true);
	}

	public void PlayClip(){
		// PlayOneShot lets quick repeated clicks overlap rather than restart the clip.
		audio.PlayOneShot( GlobalGui.clip );
	}

	void OnDisable(){
		GlobalGui.ShowLoad -= ShowLoadPopUP;
		GlobalGui.PlaySound -= PlayClip;
	}

	/// <summary>
	/// Shows an interstitial, then opens a store page in the browser or store app.
	/// </summary>
	public void MoreGames(){
		AdmobAd.Instance().ShowInterstitialAd();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Mitato");
	}
}
