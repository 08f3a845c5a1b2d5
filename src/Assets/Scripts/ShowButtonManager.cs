/*
 * Shows or hides panels each physics step from the flags in GlobalGui, and cycles the hand masks.
 * FixedUpdate only reads flags, so anything that sets a flag sees the matching object change on
 * the next tick. The ChangeEvent subscription lasts only while this component is enabled.
 */
using UnityEngine;

public class ShowButtonManager : MonoBehaviour {
	public GameObject PhotoOptionsVertical;
	public GameObject PhotoDoBtn;
	public GameObject BackBtn;
	public GameObject ColorGrid;
	public GameObject FakeHand;
	public GameObject ChangeCurrentPhotoBtn;
	public GameObject ChangeFakeHandBtn;
	public GameObject JewellGrid;
	public GameObject MotivosGrid;
	public GameObject Trash;
	public GameObject[] Mascaras;

	void OnEnable(){
		GlobalGui.ChangeEvent += ChangeMask;
	}

	void OnDisable(){
		GlobalGui.ChangeEvent -= ChangeMask;
	}

	/// <summary>
	/// Each object's active state is set from its flag on every tick, so a flag changed anywhere
	/// overrides any direct SetActive call on these objects.
	/// </summary>
	void FixedUpdate(){
		if ( GlobalGui.PhotoOptionsShow == true ){
			PhotoOptionsVertical.SetActive( true );
		}else{
			PhotoOptionsVertical.SetActive( false );
		}

		if ( GlobalGui.PhotoDoShow == true ){
			PhotoDoBtn.SetActive( true );
		}else{
			PhotoDoBtn.SetActive( false );
		}

		if ( GlobalGui.BackShow == true ){
			BackBtn.SetActive( true );
		}else{
			BackBtn.SetActive( false );
		}

		if ( GlobalGui.ShowColorGrid == true ){
			ColorGrid.SetActive( true );
		}else{
			ColorGrid.SetActive( false );
		}

		if ( GlobalGui.HandFakeShow == true ){
			FakeHand.SetActive( true );
		}else{
			FakeHand.SetActive( false );
		}
		
		if ( GlobalGui.ChangeCurrentPhoto == true ){
			ChangeCurrentPhotoBtn.SetActive( true );
		}else{
			ChangeCurrentPhotoBtn.SetActive( false );
		}

		if ( GlobalGui.ChangeFakeHand == true ){
			ChangeFakeHandBtn.SetActive( true );
		}else{
			ChangeFakeHandBtn.SetActive( false );
		}

		if ( GlobalGui.ShowJewelsGrid == true ){
			JewellGrid.SetActive( true );
		}else{
			JewellGrid.SetActive( false );
		}

		if ( GlobalGui.ShowMotivosGrid == true ){
			MotivosGrid.SetActive( true );
		}else{
			MotivosGrid.SetActive( false );
		}

		if ( GlobalGui.ShowTrash ){
			Trash.SetActive( true );
		}else{
			Trash.SetActive( false );
		}
	}

	/// <summary>
	/// HandMask wraps around: with 3 masks it goes 0, 1, 2, then back to 0.
	/// </summary>
	void ChangeMask(){
		if ( GlobalGui.HandMask == Mascaras.Length-1 ){
			GlobalGui.HandMask = 0;
		}else{
			GlobalGui.HandMask ++;
		}

		ShowCurrentMask();
	}

	void ShowCurrentMask(){
		// Objects are matched against the selected entry, and only matches are turned on.
		foreach ( GameObject o in Mascaras ){
			if ( o == Mascaras[ GlobalGui.HandMask ] ){
				o.SetActive( true );
			}else{
				o.SetActive( false );
			}
		}
	}
}
