/*
 * Button callbacks that each open one fixed store listing through Application.OpenURL. The methods
 * take no input and keep no state, so any of them can be wired to any button.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {
	public void Control( ){
		Application.OpenURL("https://play.google.com/store/apps/details?id=net.mitato.flightcontrolpro");
	}
	
	public void MPC( ){
		Application.OpenURL("https://play.google.com/store/apps/details?id=net.mitato.dubstephero");
	}

	public void Lucha( ){
		Application.OpenURL("https://play.google.com/store/apps/details?id=net.mitato.mortalstreetfighter");
	}

	public void Bolos( ){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.mitato.bowling3DPro");
	}

	public void Hockey( ){
		Application.OpenURL("https://play.google.com/store/apps/details?id=net.mitato.airhockey3dglow");
	}

	public void Skate( ){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.Mitato.SkateExtreme");
	}
}
