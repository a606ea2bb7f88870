using UnityEngine;

public class LoopRotate : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		// Rotating by zero has no effect; the spin comes from the tween below.
		gameObject.transform.Rotate(new Vector3(0,0,0));
		// Spins three full turns at speed 45 and then loops forever.
		iTween.RotateTo(gameObject,iTween.Hash("z",-1080f,"loopType",iTween.LoopType.loop,"speed",45f,"easeType",iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
