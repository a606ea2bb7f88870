using UnityEngine;

/// <summary>
/// Endless elastic pulse between scales (0.94, 1.11), used as a "drag me" hint; CollisionScript
/// removes it once a tool is used.
/// </summary>
public class FBE : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		iTween.ScaleTo(gameObject,iTween.Hash("x",0.94f,"y",1.11f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
	}
	// Update is called once per frame
	void Update () 
	{
		
	}
}
