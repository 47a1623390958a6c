/*
 * Works like the rate button, but a press runs an action on the LevelManager found on the Game
 * object instead of opening a page. Update raycasts from CameraUI and calls ChargeScene when the
 * hit object has this object's name. ChargeScene plays the sound, shrinks the object, locks
 * further presses and starts rescale. After 0.25 s rescale restores the size, sends the action and
 * may unpause.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class BtUi : MonoBehaviour
{
 	public string action;
 	public bool shouldUnPause;

 	private LevelManager Manager;
 	private AudioSource snd;

 	private bool hasClicked;
 	private float scaledDown;
 	private float baseScale;
 	  
 	private Camera cam;

 	public virtual void Start ()
 	{
 		Manager = GameObject.Find("Game").GetComponent(typeof(LevelManager)) as LevelManager;
 		cam = GameObject.Find("CameraUI").GetComponent(typeof(Camera)) as Camera;
 		snd = GameObject.Find ("SonClick").GetComponent (typeof(AudioSource)) as AudioSource;
 		baseScale = transform.localScale.x;
 		// A width of 2 gives 0.2, so a press scales x to 1.8 and lowers y by 0.2 until rescale
 		// adds them back.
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
		// SendMessage calls the Manager method whose name is held in action, so action must match
		// a method name there. It runs only after the 0.25 s press animation.
		Manager.SendMessage(action);
		if(shouldUnPause)
			Manager.UnPauseGame();
	}
	
	
	public virtual void ChargeScene()
	{
		if(!hasClicked) {
			snd.Play();
		
			transform.localScale = new Vector3(transform.localScale.x - scaledDown, transform.localScale.y, transform.localScale.z);
			
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - scaledDown, transform.localScale.z);
			
			hasClicked = true;
			StartCoroutine(rescale());
			
			// WaitForSeconds counts scaled time, so setting timeScale to 1 here lets rescale's
			// wait run at normal speed.
			if(shouldUnPause)
				Time.timeScale = 1;
		}
	}
}
