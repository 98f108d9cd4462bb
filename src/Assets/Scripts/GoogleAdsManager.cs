using UnityEngine;

//* On the scene object "GoogleAdsManager"; UIManagerGameScene only fetches it
public class GoogleAdsManager : MonoBehaviour
{
}
