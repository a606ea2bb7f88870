/*
 * Makes the button pulse forever, scaling to 1.1 and back in half-second elastic swings.
 */
using UnityEngine;

public class ButtonEffect : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		iTween.ScaleTo(gameObject,iTween.Hash("x",1.1f,"y",1.1f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
	}
}
