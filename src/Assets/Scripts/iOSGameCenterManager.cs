using UnityEngine;

//* On the scene object "GameManager"; UIManagerGameScene only fetches it (Game Center is iOS only)
public class iOSGameCenterManager : MonoBehaviour
{
}
