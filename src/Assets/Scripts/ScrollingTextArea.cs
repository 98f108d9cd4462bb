using UnityEngine;

//* The debug console text area UIManagerGameScene.console refers to
public class ScrollingTextArea : MonoBehaviour
{
}
