/*
 * Makes this object a touch or click button that plays the click sound, briefly shrinks and then
 * opens a store page. Update casts a ray from the UI camera, or from the main camera when no
 * CameraUI exists. It fires on a touch start on Android or a left mouse release elsewhere, and
 * calls ChargeScene when the hit object has this object's name. ChargeScene shrinks the object and
 * starts rescale, which restores the size, opens the page and starts canClickAgain.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class BtRate : MonoBehaviour
{
 	public string action;
 	public bool shouldUnPause;

 	private homeManager Manager;
 	private AudioSource snd;

 	private bool hasClicked;
 	private float scaledDown;
 	private float baseScale;
 	  
 	private Camera cam;

 	public virtual void Start ()
 	{
		if (GameObject.Find("CameraUI"))
 			cam = GameObject.Find("CameraUI").GetComponent(typeof(Camera)) as Camera;
 		else
 			cam = GameObject.Find("Main Camera").GetComponent(typeof(Camera)) as Camera;
 			
 		snd = GameObject.Find ("SonClick").GetComponent (typeof(AudioSource)) as AudioSource;
 		baseScale = transform.localScale.x;
 		// One tenth of the starting width, used on both axes: a width of 2 gives 0.2, so a press
 		// scales x to 1.8 and lowers y by 0.2.
 		scaledDown = transform.localScale.x / 10;
	}

	public virtual void Update ()
	{
		if(Application.platform == RuntimePlatform.Android)		
		{
			if(Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					RaycastHit hit = new RaycastHit ();
	 				Vector3 pos = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
		 			var ray = cam.ScreenPointToRay (pos);
	 				// Matching by name means any collider whose object has the same name triggers
	 				// this button.
	 				if (Physics.Raycast (ray, out hit, Mathf.Infinity)&&( hit.collider.gameObject.name == this.name))
						ChargeScene();
				}
			}
		} else {	
			if (Input.GetMouseButtonUp (0)) {
  				Debug.Log("Click");
  				RaycastHit hit = new  RaycastHit ();
  				var ray = cam.ScreenPointToRay (Input.mousePosition);
  				if (Physics.Raycast (ray, out hit, 400)&&( hit.collider.gameObject.name == this.name))
 					ChargeScene();
  			}
  		}
	}

	public virtual IEnumerator canClickAgain() {
		yield return new WaitForSeconds(1);
		hasClicked = false;
		Debug.Log("CanClickAgain");
	}

	public virtual IEnumerator rescale() {
		yield return new WaitForSeconds(0.25f);
		StartCoroutine(canClickAgain());
		transform.localScale = new Vector3(baseScale, transform.localScale.y, transform.localScale.z);
		transform.localScale = new Vector3(baseScale, transform.localScale.y + scaledDown, transform.localScale.z);
		
		Application.OpenURL ("market://details?id=com.pridera.christmasrushracing");
	}
	
	
	public virtual void ChargeScene()
	{
		// hasClicked blocks repeat presses until canClickAgain clears it, about 1.25 s after the
		// press.
		if(!hasClicked) {
			snd.Play();
		
			transform.localScale = new Vector3(transform.localScale.x - scaledDown, transform.localScale.y, transform.localScale.z);
			
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - scaledDown, transform.localScale.z);
			
			hasClicked = true;
			StartCoroutine(rescale());
			
			if(shouldUnPause)
				Time.timeScale = 1;
		}
	}
}
