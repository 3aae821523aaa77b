// Stand-in for the UI kit's AnimatedButton: only the flag that the counter switches.
using UnityEngine;

namespace Ricimi
{
	public class AnimatedButton : MonoBehaviour
	{
		public bool interactable = true;
	}
}
