// Stand-in for the Kino glitch image effects: components that hold their settings; nothing is
// drawn.
using UnityEngine;

namespace Kino
{
	public class AnalogGlitch : MonoBehaviour
	{
		public float scanLineJitter;
		public float colorDrift;
	}

	public class DigitalGlitch : MonoBehaviour
	{
		public float intensity;
	}
}
