/*
 * Static fields hold the level number and next level name, shared across scripts.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameManager : MonoBehaviour
{
	public static int currentLevel;
	public static string levelToLoad;
}
