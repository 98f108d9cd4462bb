/*
 * Spins its object about the Y axis at 100 degrees per second, keeping X and Z.
 */
using UnityEngine;

public class ItemSelfRotate : MonoBehaviour {

	float angle;
	float f_RotationSpeed = 100.0f;

	void Update () {
	
		angle += f_RotationSpeed *  Time.deltaTime;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, angle, transform.eulerAngles.z);
	}
}
