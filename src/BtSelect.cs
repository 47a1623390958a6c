using UnityEngine;
using System.Collections;

[System.Serializable]
public class BtSelect : MonoBehaviour
{
	public string myname;
	public AudioSource snd;
	
 	public virtual void Start ()
	{
	    snd = GameObject.Find ("SonClick").GetComponent (typeof(AudioSource)) as AudioSource;
	    // The object name must be a whole level number, because int.Parse throws on anything else.
	    // A name of 3 gives currentLevel 3 and levelToLoad level3.
	    myname = this.name;
	}
	
	public virtual void Update ()
	{
		if(Application.platform != RuntimePlatform.Android && Input.GetMouseButtonUp(0))
  		{
  			RaycastHit hit = new  RaycastHit ();
	 		var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
	 		 
	 		if (Physics.Raycast (ray, out hit, 80)&&( hit.collider.gameObject.name == myname))
	 		{
				Debug.Log("Click Souris sur "+myname);
				GameManager.currentLevel = int.Parse(myname);
				GameManager.levelToLoad = "level"+myname;
				StartCoroutine(ChargeScene());
				snd.Play();
				
			}
			
			
	 	}
		
		// The mouse check above runs off Android, where a touch would also count as a click; this touch check runs only there.
		if(Application.platform == RuntimePlatform.Android)		
		{
			if(Input.touchCount > 0) {
				//  We check if the first touch have a phase "Began", which means the user began touching the screen
				 
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					RaycastHit hit = new  RaycastHit ();
		 			Vector3 pos = new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0);
		 			var ray = Camera.main.ScreenPointToRay (pos);
		 			 
			 		if (Physics.Raycast (ray, out hit, Mathf.Infinity)&&( hit.collider.gameObject.name == myname))
			 		{
			 			
						Debug.Log("Touch sur "+myname);
						GameManager.currentLevel = int.Parse(myname);
						GameManager.levelToLoad = "level"+myname;
						StartCoroutine(ChargeScene());
						snd.Play();
						
					}
					
					
				}
			}
		}
	}
	
	public virtual IEnumerator ChargeScene ()
	{
		int leveltogo = int.Parse(myname);
		// Restored before waiting, because WaitForSeconds counts scaled time and would never
		// finish while paused.
		Time.timeScale = 1;
		// Level 1 opens BD, and every other level opens ChooseCar.
		if(leveltogo == 1)
		{
			yield return new WaitForSeconds(0.5f);
			Application.LoadLevel("BD");
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
			Application.LoadLevel("ChooseCar");
		}
	} 
}
