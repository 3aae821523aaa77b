/*
 * Checks the counter by its effects: each test builds a scene, fakes a spin, sends engine messages
 * by hand, and reads the label, the button flag, InitScript's statics and the scheduled
 * notifications.
 */
using System;
using Assets.SimpleAndroidNotifications;
using Ricimi;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A new scene for each test, with a rest period of 2 h (7200 s).
public class WheelAddCounterTests
{
	readonly GameObject counter = Program.Scene (2);
	/// <summary>
	/// GameObject.Find returns the newest object of that name, so this is this test's button and
	/// not one from an earlier scene.
	/// </summary>
	readonly AnimatedButton button = GameObject.Find ("Spin Button").transform.GetComponent<AnimatedButton> ();

	public WheelAddCounterTests ()
	{
		// Field initializers run before this body, so the statics are cleared only after the scene
		// has already received Awake, OnEnable and Start.
		InitScript.DateOfExit = InitScript.DateOfSpinWheel = string.Empty;
		InitScript.WheelUsed = InitScript.RestWheelTimer = Time.deltaTime = 0;
		NotificationManager.Scheduled.Clear ();
	}

	string Label => counter.transform.GetComponent<Text> ().text;

	static double Age (string date) => (DateTime.Now - DateTime.Parse (date)).TotalSeconds;

	[Fact]
	public void ReadyWhenNeverSpunOrRestIsOver ()
	{
		button.interactable = false;
		counter.SendMessage ("Update");
		Assert.Equal ("Ready", Label);
		Assert.True (button.interactable);
		Assert.InRange (Age (InitScript.DateOfSpinWheel), 0, 2);
		Assert.InRange (Age (InitScript.DateOfExit), 0, 2);

		// 7300 s is past the 7200 s rest, so Update resets WheelUsed and a pause then schedules
		// nothing.
		Program.SpunSecondsAgo (7300);
		button.interactable = false;
		counter.SendMessage ("Update");
		Assert.Equal (0, InitScript.WheelUsed);
		Assert.True (button.interactable);
		counter.SendMessage ("OnApplicationPause", true);
		Assert.Empty (NotificationManager.Scheduled);
	}

	[Theory]
	[InlineData (3000, "01:09:5")]
	[InlineData (6600, "09:5")]
	public void SpunInsideRestPeriodShowsTimeLeft (double secondsAgo, string label)
	{
		Program.SpunSecondsAgo (secondsAgo);
		counter.SendMessage ("Update");
		Assert.False (button.interactable);
		// Time left is 7200 s minus secondsAgo: 3000 gives 4200 s, shown as 01:09:5x once a
		// fraction of a second has passed; 6600 gives 600 s, shown as 09:5x.
		Assert.InRange (InitScript.RestWheelTimer, 7198 - secondsAgo, 7200 - secondsAgo);
		Assert.StartsWith (label, Label);
	}

	[Fact]
	public void FramesCountDownToReady ()
	{
		Program.SpunSecondsAgo (7190);
		// About 10 s remain, so after one 3 s frame the timer sits near 7 s, and three more frames
		// reach Ready.
		Time.deltaTime = 3;
		counter.SendMessage ("Update");
		Assert.InRange (InitScript.RestWheelTimer, 5, 7);
		for (int frame = 0; frame < 3; frame++)
			counter.SendMessage ("Update");
		Assert.Equal ("Ready", Label);
		Assert.True (button.interactable);
		Assert.Equal (0, InitScript.WheelUsed);
	}

	[Fact]
	public void PauseSchedulesOneNotificationAndResumeRecomputes ()
	{
		Program.SpunSecondsAgo (3000);
		counter.SendMessage ("Update");
		InitScript.DateOfExit = "1/1/2020 00:00:00";
		counter.SendMessage ("OnApplicationPause", true);
		// A second pause still leaves one notification, due when the rest ends.
		counter.SendMessage ("OnApplicationPause", true);
		Assert.InRange (Age (InitScript.DateOfExit), 0, 2);
		var notification = Assert.Single (NotificationManager.Scheduled);
		Assert.Equal (1, notification.Id);
		Assert.InRange (notification.Delay.TotalSeconds, 4198, 4200);

		InitScript.RestWheelTimer = 5;
		counter.SendMessage ("OnApplicationPause", false);
		counter.SendMessage ("Update");
		Assert.InRange (InitScript.RestWheelTimer, 4198, 4200);
	}

	[Fact]
	public void QuitSavesExitTime ()
	{
		InitScript.DateOfExit = new DateTime ().ToString ();
		counter.SendMessage ("OnApplicationQuit");
		Assert.InRange (Age (InitScript.DateOfExit), 0, 2);
	}
}
