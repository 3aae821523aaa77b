// Plays the Unity engine's part for WheelAddCounter.
using System;
using System.Diagnostics;
using System.Threading;
using Assets.SimpleAndroidNotifications;
using Ricimi;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	// The objects that the counter looks up, sent Awake, OnEnable and Start.
	public static GameObject Scene (float hours)
	{
		// The button is made a child of CanvasMap, so it can be reached both by its own name and
		// as CanvasMap's child.
		new GameObject ("Spin Button").AddComponent<AnimatedButton> ().transform.parent = new GameObject ("CanvasMap").transform;
		var init = new GameObject ("InitScript");
		init.AddComponent<InitScript> ().TotalTimeForRestWheelHours = hours;
		// Awake is sent first so InitScript.Instance is set before the counter receives OnEnable
		// and Start.
		init.SendMessage ("Awake");
		var counter = new GameObject ("WheelAddCounter");
		counter.AddComponent<Text> ();
		counter.AddComponent<WheelAddCounter> ();
		counter.SendMessage ("OnEnable");
		counter.SendMessage ("Start");
		return counter;
	}

	// Stands in for the game's spin of the wheel.
	public static void SpunSecondsAgo (double seconds)
	{
		InitScript.WheelUsed = 1;
		// The spin time is stored as a string in the current culture's default format, with whole
		// seconds only.
		InitScript.DateOfSpinWheel = DateTime.Now.AddSeconds (-seconds).ToString ();
	}

	static void Main (string[] args)
	{
		var counter = Scene (float.Parse (args[0]));
		if (args.Length > 1)
			SpunSecondsAgo (double.Parse (args[1]));
		var clock = Stopwatch.StartNew ();
		for (int frame = 0; frame < 4; frame++) {
			// Each frame's deltaTime is the real time since the previous frame: near zero on the
			// first, about one second after each sleep.
			Time.deltaTime = (float)clock.Elapsed.TotalSeconds;
			clock.Restart ();
			Update (counter);
			Thread.Sleep (1000);
		}
		// Pausing lets the counter schedule its notification, which is then printed; resuming and
		// one more Update show the label afterwards.
		counter.SendMessage ("OnApplicationPause", true);
		foreach (var n in NotificationManager.Scheduled)
			Console.WriteLine ($"notification {n.Id} in {n.Delay}: {n.Title}, {n.Message}");
		counter.SendMessage ("OnApplicationPause", false);
		Update (counter);
		counter.SendMessage ("OnApplicationQuit");
		Console.WriteLine ("DateOfExit " + InitScript.DateOfExit);
	}

	static void Update (GameObject counter)
	{
		counter.SendMessage ("Update");
		Console.WriteLine ($"{counter.transform.GetComponent<Text> ().text}, Spin Button interactable: {GameObject.Find ("Spin Button").transform.GetComponent<AnimatedButton> ().interactable}");
	}
}
