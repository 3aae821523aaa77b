/*
 * Shows a countdown until the spin wheel can be used again, and turns the map's "Spin Button" on
 * or off to match. While the timer is not started, each Update calls CheckPassedTime, which
 * compares the saved spin date in InitScript with the rest period; if the wheel is still resting,
 * it sets the remaining seconds and starts the timer. After that, TimeCount lowers
 * InitScript.RestWheelTimer by the frame time, and Update draws the remaining time or "Ready". On
 * pause the exit time is saved and an Android notification is scheduled for when the timer runs
 * out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Ricimi
{
		public class WheelAddCounter : MonoBehaviour
		{
				Text text;

				/// <summary>
				/// Rest period in seconds, set in Start from hours; for example, 2 hours gives
				/// 7200.
				/// </summary>
				float TotalTimeForRestWheel;

				/// <summary>
				/// Set once CheckPassedTime reports that the wheel is still resting. It is cleared
				/// on enable and on resume, so the remaining time is worked out again from the
				/// saved dates.
				/// </summary>
				bool startTimer;

				void Start ()
				{
						text = GetComponent<Text> ();

						TotalTimeForRestWheel = InitScript.Instance.TotalTimeForRestWheelHours * 60 * 60;
				}

				/// <summary>
				/// Returns true while the wheel is still resting. Empty or default date strings are
				/// replaced with the current time before parsing, so a missing spin date counts as
				/// a spin made just now. The limit is the rest seconds times WheelUsed, so when
				/// WheelUsed is 0 any positive elapsed time makes the wheel ready.
				/// </summary>
				bool CheckPassedTime ()
				{
						if (InitScript.DateOfExit == string.Empty || InitScript.DateOfExit == new DateTime ().ToString ()) {
								InitScript.DateOfExit = DateTime.Now.ToString ();
						}

						if (InitScript.DateOfSpinWheel == string.Empty || InitScript.DateOfSpinWheel == new DateTime ().ToString ()) {
								InitScript.DateOfSpinWheel = DateTime.Now.ToString ();
						}

						DateTime dateOfExit = DateTime.Parse (InitScript.DateOfExit);
						DateTime dateOfSpinWheel = DateTime.Parse (InitScript.DateOfSpinWheel);

						if (DateTime.Now.Subtract (dateOfSpinWheel).TotalSeconds > TotalTimeForRestWheel * InitScript.WheelUsed) {

								if (!GameObject.Find ("CanvasMap").transform.Find ("Spin Button").GetComponent<AnimatedButton> ().interactable) {
										GameObject.Find ("CanvasMap").transform.Find ("Spin Button").GetComponent<AnimatedButton> ().interactable = true;
								}

								InitScript.RestWheelTimer = 0.0f;
								InitScript.WheelUsed = 0.0f;

								return false;

						} else {

								if (GameObject.Find ("CanvasMap").transform.Find ("Spin Button").GetComponent<AnimatedButton> ().interactable) {
										GameObject.Find ("CanvasMap").transform.Find ("Spin Button").GetComponent<AnimatedButton> ().interactable = false;
								}

								// Remaining seconds; for example, a 7200-second rest with 1800
								// seconds elapsed gives 5400.
								InitScript.RestWheelTimer = TotalTimeForRestWheel - (float)DateTime.Now.Subtract (dateOfSpinWheel).TotalSeconds;

								return true;
						}
				}

				/// <summary>
				/// Once one second or less is left, the button is turned back on and WheelUsed is
				/// cleared. The countdown runs only while WheelUsed is 1 and the button is off.
				/// </summary>
				void TimeCount (float tick)
				{
						if (InitScript.RestWheelTimer <= 1.0f) {

								if (!GameObject.Find ("CanvasMap").transform.Find ("Spin Button").GetComponent<AnimatedButton> ().interactable) {
										GameObject.Find ("CanvasMap").transform.Find ("Spin Button").GetComponent<AnimatedButton> ().interactable = true;
								}

								InitScript.WheelUsed = 0.0f;
						}


						if (InitScript.WheelUsed == 1.0f && !GameObject.Find ("CanvasMap").transform.Find ("Spin Button").GetComponent<AnimatedButton> ().interactable) {
								InitScript.RestWheelTimer -= tick;
						} 
				}


				void Update ()
				{
						if (!startTimer) {
								if (DateTime.Now.Subtract (DateTime.Now).Days == 0) {

										if (CheckPassedTime ()) {
												startTimer = true;
										}
								}
						} 

						if (startTimer) {
								TimeCount (Time.deltaTime);
						}

						if (gameObject.activeSelf) {
								if (InitScript.WheelUsed == 1.0f) {
										// Splits the remaining seconds into hours, minutes and
										// seconds; for example, 5400.5 gives 1, 30 and 0, shown as
										// 01:30:00. Under an hour, the hours field is left out.
										int hours = Mathf.FloorToInt (InitScript.RestWheelTimer / 3600f);
										int minutes = Mathf.FloorToInt ((InitScript.RestWheelTimer - hours * 3600) / 60f);
										int seconds = Mathf.FloorToInt (InitScript.RestWheelTimer - hours * 3600 - minutes * 60);

										text.enabled = true;

										if (hours > 0) {
												text.text = string.Format ("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
										} else {
												text.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
										}
								} else {
										text.text = "Ready";
								}
						} 
				}       

				void OnApplicationPause (bool pauseStatus)
				{
						if (pauseStatus) {
								//Save stoping time here
								InitScript.DateOfExit = DateTime.Now.ToString ();

								// Notification id 1 is cancelled first, so only one reminder is
								// ever pending. It is then sent again with a delay equal to the
								// remaining seconds.
								if (InitScript.RestWheelTimer > 0) {
										//Send notification
										Assets.SimpleAndroidNotifications.NotificationManager.Cancel (1);

										var notification = new Assets.SimpleAndroidNotifications.NotificationParams {
												Id = 1,
												Delay = TimeSpan.FromSeconds (InitScript.RestWheelTimer),
												Title = "Time to take your prize",
												Message = "Magic wheel ready to spin",
												Ticker = "Wheel ready",
												Sound = true,
												Vibrate = true,
												Light = true,
												SmallIcon = Assets.SimpleAndroidNotifications.NotificationIcon.Bell,
												SmallIconColor = new Color (0, 0.5f, 0),
												LargeIcon = "app_icon"
										};
				
										Assets.SimpleAndroidNotifications.NotificationManager.SendCustom (notification);
								}						
						} else {
								// On resume, this makes Update run CheckPassedTime again, so the
								// time spent paused is counted.
								startTimer = false;
						}
				}

				void OnEnable ()
				{
						startTimer = false;
				}

				/// <summary>
				/// Saves the quit time in the same string format that CheckPassedTime parses.
				/// </summary>
				void OnApplicationQuit ()
				{
						//Save stoping time here
						InitScript.DateOfExit = DateTime.Now.ToString ();
				}
		}
}
