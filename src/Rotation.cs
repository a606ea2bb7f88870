using UnityEngine;

public class Rotation : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Tilts 5 degrees, then makes one long linear spin with no loop.
		gameObject.transform.Rotate(new Vector3(0,0,5f));
		iTween.RotateTo(gameObject,iTween.Hash("z",-15000f,"speed",20f,"easeType",iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
