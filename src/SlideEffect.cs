/*
 * Rotates its object after a half-second pause, then removes itself, using a static flag to show
 * whether a rotation is in progress. slideEffect clears isSlideEffectDone and starts an iTween
 * rotation whose completion calls rotateDone to set the flag again. It destroys this component
 * after time seconds. Every instance shares the flag.
 */
using UnityEngine;
using System.Collections;

public class SlideEffect : MonoBehaviour 
{
	public static bool isSlideEffectDone = true;

	float angle;
	float time;
	float speed;
	string axis;

	public SlideEffect(float angle , float time , float speed , string axis)
	{
		this.angle = angle;
		this.time = time;
		this.axis = axis;
		this.speed = speed;
	}

	// Use this for initialization
	void Start () 
	{
	}

	IEnumerator slideEffect(float angle ,float time , float speed , string axis)
	{
		isSlideEffectDone = false;

		yield return new WaitForSeconds(0.5f);

		iTween.RotateTo(gameObject,iTween.Hash(axis,angle,"time",time,"speed",speed,"onComplete","rotateDone","onCompleteTarget",gameObject));

		yield return new WaitForSeconds(time);
		Destroy(gameObject.GetComponent<SlideEffect>());
	}
	
	public static void rotateDone()
	{
		isSlideEffectDone = true;
	}

	~SlideEffect()
	{
		angle = 0;
		speed = 0;
		time = 0;
		axis = null;
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
