using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelManager : MonoBehaviour
{
	public virtual void UnPauseGame()
	{
		Time.timeScale = 1;
	}

	// Goes on to the next level, named as BtSelect names levels, through the car choice.
	public virtual void loadNext()
	{
		GameManager.currentLevel++;
		GameManager.levelToLoad = "level" + GameManager.currentLevel;
		Application.LoadLevel("ChooseCar");
	}
}
