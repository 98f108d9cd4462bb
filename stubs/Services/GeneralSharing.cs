// Stand-in for the native share plugin (component on the object "ShereScreenManager"): records and prints each share it is asked for.
using Services;
using UnityEngine;

public class GeneralSharing : MonoBehaviour
{
	public void OnShareTextWithImage()
	{
		ServiceLog.Write("[Share] share text with a screenshot");
	}
}
