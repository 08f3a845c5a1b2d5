using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	[Fact]
	public void StartAsksForMainMenuAndKeepsTheMusic(){
		GameObject music = new GameObject( "Music" );
		music.AddComponent<MusicManager>();
		new GameObject( "LoadGame" ).AddComponent<LoadGame>();
		Application.Frame();
		Assert.Equal( "MainMenu", Application.levelToLoad );
		Application.Unload();
		Assert.Contains( music, GameObject.scene );
		Assert.Null( GameObject.Find( "LoadGame" ) );
	}
}
