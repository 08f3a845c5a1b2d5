/*
 * Shows a rear camera feed on a canvas plane and saves screenshots. FixedUpdate polls
 * GlobalGui.CamStart and CamPlay: it creates and starts the camera once, then pauses or resumes
 * the feed as CamPlay changes. CaptureEvent starts a coroutine that hides the banner and buttons,
 * captures the screen, then restores them.
 */
using UnityEngine;
using System.Collections;

public class WebCam : MonoBehaviour {
	WebCamTexture CameraTexture;
	public Material CanvasMat;
	public GameObject CanvasPlane;
	public Orient DefaultOrientation;
	public bool CanvasAutoPosition;
	public enum Orient{Portrait,Landscape};
	bool CamIsStopped;
	bool CamIsStarted;
  
    /// <summary>
    /// The 0.4 s waits let frames render without the banner and buttons before capture, and let the
    /// capture finish before they come back.
    /// </summary>
    private IEnumerator WaitAndCapture()
	{
		AdmobAd.Instance().HideBannerAd();
		GlobalGui.BackShow = false;
		GlobalGui.PhotoDoShow = false;
		GlobalGui.PhotoOptionsShow = false;
		yield return new WaitForSeconds( 0.4f );
		ScreenCapture ();
		yield return new WaitForSeconds( 0.4f );
		GlobalGui.BackShow = true;
		GlobalGui.PhotoDoShow = false;
		GlobalGui.PhotoOptionsShow = false;
		AdmobAd.Instance().ShowBannerAd();
    }
	
	void Start(){
		GlobalGui.CaptureEvent += Capture;
	}

	void OnDisable(){
		GlobalGui.CaptureEvent -= Capture;
	}

	void FixedUpdate(){
		if ( GlobalGui.CamStart ){
			if ( !CamIsStarted ){
				StartCam();
				CamIsStarted = true;
			}

			if ( !GlobalGui.CamPlay && !CamIsStopped ){
				StopCam();
			}else if ( GlobalGui.CamPlay && CamIsStopped ){
				PlayCam();
			}

			// Example: a 640x480 feed gives a texture X scale of 480/640 = 0.75.
			if ( CameraTexture.didUpdateThisFrame ){
				CanvasMat.mainTextureScale=new Vector2((float)CameraTexture.height/CameraTexture.width,1.0f);
			}
		}
	}
	
	void StartCam()
	{
		Debug.Log("Cam Initialized");
		WebCamDevice[] Devices=WebCamTexture.devices;
		string DeviceName=string.Empty;
		
		for(int i=0;i<Devices.Length;i++)
		{
			Debug.Log("Device:"+Devices[i].name+"IS FRONT FACING:"+Devices[i].isFrontFacing);
			// Takes the last device that is not front-facing in the device list.
			if(!Devices[i].isFrontFacing)
			{
				DeviceName=Devices[i].name;
			}
		}
		CameraTexture=new WebCamTexture(DeviceName);
		CameraTexture.requestedFPS = 35;
        // Start the Camera
        PlayCam();
		CanvasMat.mainTexture=CameraTexture;
		if(DefaultOrientation==Orient.Portrait)
		{
			if(CanvasAutoPosition)
			{
				CanvasPlane.transform.position=new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,Camera.main.transform.position.z+0.85f);
			}
		CanvasMat.mainTextureScale=new Vector2((float)CameraTexture.height/CameraTexture.width,1.0f);
		// Portrait mode mirrors both axes and rotates the plane 90 degrees about Z.
		CanvasPlane.transform.localScale=new Vector3(-1,-1,1);

		CanvasPlane.transform.Rotate(new Vector3(0,0,90));
		}else if(DefaultOrientation==Orient.Landscape)
		{
			if(CanvasAutoPosition)
			{
				CanvasPlane.transform.position=new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,Camera.main.transform.position.z+0.5f);
			}
			CanvasMat.mainTextureScale=new Vector2((float)CameraTexture.height/CameraTexture.width,1.0f);
		}
	}

	public void StopCam(){
		CameraTexture.Stop();
		CamIsStopped = true;
	}

	public void PlayCam(){
		CameraTexture.Play();
		CamIsStopped = false;
	}

	public void ScreenCapture(){
		// The timestamp makes each name unique down to the second, and superSize 2 saves the image
		// at twice the screen resolution.
		Application.CaptureScreenshot ("Picture"+System.DateTime.Now.ToString("yyyyMMddHHmmss")+".png", 2);
	}

	public void Capture(){
		StartCoroutine( WaitAndCapture() );
	}
}
