using UnityEngine;

//* On the scene object "HeyZapAdManager"; UIManagerGameScene only fetches it
public class HeyZapAdManager : MonoBehaviour
{
}
