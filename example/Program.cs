// The start: does the engine's part on the stand-in in stubs/. It lays out the scene that the scripts
// find by name, then plays the words of its command line, about a second of frames after each.
using System;
using UnityEngine;

public static class Example
{
	public static void Scene()
	{
		Engine.NewScene();
		new GameObject("Game", typeof(LevelManager), typeof(AdObj));
		new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
		new GameObject("CameraUI", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
		new GameObject("SonClick", typeof(AudioSource));
		new GameObject("Home timer", typeof(GoBackHome));
		Button<BtRate>("Rate", 0);
		Button<BtSelect>("1", 2);
		Button<BtSelect>("2", 4);
		Button<BtSelect>("3", 6);
		Button<BtUi>("Next", 8).action = "ShowAd";
		BtUi resume = Button<BtUi>("Resume", 10);
		resume.action = "UnPauseGame";
		resume.shouldUnPause = true;
	}

	static T Button<T>(string name, float x) where T : Component
	{
		GameObject button = new GameObject(name, typeof(T), typeof(Collider));
		button.transform.position = new Vector3(x, 0, 0);
		return button.GetComponent(typeof(T)) as T;
	}

	// A button's name clicks it (a tap on Android), any other name clicks empty space;
	// android sets the platform, pause sets the time scale to 0.
	public static void Hit(string word)
	{
		if (word == "android")
			Application.platform = RuntimePlatform.Android;
		else if (word == "pause")
			Time.timeScale = 0;
		else
		{
			GameObject button = GameObject.Find(word);
			Vector3 at = button ? button.transform.position : new Vector3(-100, -100, 0);
			if (Application.platform == RuntimePlatform.Android)
				Engine.Tap(at.x, at.y);
			else
				Engine.Click(at.x, at.y);
		}
	}

	public static void Main(string[] words)
	{
		Scene();
		foreach (string word in words)
		{
			Console.WriteLine("> " + word);
			Hit(word);
			Engine.Play(1);
		}
		Engine.Play(6);
	}
}
