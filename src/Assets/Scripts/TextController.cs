using UnityEngine;
using DG.Tweening;

public class TextController : MonoBehaviour {

	// Use this for initialization

	bool b_Destory;

	void Start () {
	
	}

	public void SetDestory(bool state)
	{
		b_Destory = state;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(b_Destory == true)
		{
			gameObject.transform.DOMoveY(3.0f, 2.0f);

			// Fires before the 2-second move ends.
			Invoke("DestorySelf", 1.5f);

			// Cleared so the move and timer start only once.
			b_Destory = false;
		}
	}


	void DestorySelf()
	{
		Destroy(gameObject);
	}
}
