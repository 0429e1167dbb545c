/*
 * Streams the default webcam onto the material of the object tagged "Player" at start and stops
 * the stream when the component is destroyed.
 */
using UnityEngine;

namespace ELNOVO.util{
public class CameraController : MonoBehaviour
{

    public WebCamTexture mCamera;
    public GameObject plane;
  
	void Start () {
        Debug.Log("Script has been started");
        plane = GameObject.FindWithTag("Player");

		mCamera =new WebCamTexture();
		plane.GetComponent<Renderer>().material.mainTexture = mCamera;
        mCamera.Play();
	}

	void OnDestroy () {
		if (mCamera != null) mCamera.Stop();
	}
  
  
  
	// Update is called once per frame
	void Update () {
        
	}

	}
}
