/*
 * Holds the game state shared as static fields, with the scene's instance published through
 * Instance when Awake runs.
 */
using UnityEngine;

namespace Ricimi
{
	public class InitScript : MonoBehaviour
	{
		public static InitScript Instance;

		public static string DateOfExit = string.Empty;
		public static string DateOfSpinWheel = string.Empty;
		public static float WheelUsed;
		public static float RestWheelTimer;

		public float TotalTimeForRestWheelHours = 2;

		void Awake ()
		{
			Instance = this;
		}
	}
}
