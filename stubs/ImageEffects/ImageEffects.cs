// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): camera components the game only enables and disables; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Empty, so nothing is drawn, unlike the Standard Assets effect, which blurs the camera image.
	/// </summary>
	public class Blur : MonoBehaviour
	{
	}

	public class BlurOptimized : MonoBehaviour
	{
	}

	public class MotionBlur : MonoBehaviour
	{
	}
}
