using UnityEngine;

//* On the scene object "GooglePlayController"; UIManagerGameScene only fetches it
public class GooglePlayController : MonoBehaviour
{
}
