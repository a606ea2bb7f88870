using UnityEngine;

/// <summary>
/// Drives the carriage-care scene, the first group Princess shows: one tool button at a time is
/// enabled, each tap slides a tool in, and finishing a tool enables the next button until all six
/// are done.
/// </summary>
public class CarriageCare : MonoBehaviour {

	public int btncount;
	public int hammercount;
	// Tool n slides in to (toolx[n], tooly[n]) when button n is tapped.
	string[] tools={"","hammer","welder","brush","bottle","shower","blower"};
	float[] toolx={0,4.5f,4.25f,1.75f,-0.75f,1.75f,6.5f};
	float[] tooly={0,1.5f,-5.2f,-3f,-3.25f,-3f,1.5f};
	// The loose parts the hammer fixes, the names CollisionScript checks.
	string[] parts={"bstand1","fstand2","backtyre3","fronttyre4","pedal5"};

	void Start()
	{
		btncount=0;
		hammercount=0;
		btn_On();
	}

	/// <summary>
	/// iTween oncomplete callback: makes the tool draggable and switches on the colliders of what
	/// that tool works on.
	/// </summary>
	void addDragOnItems(GameObject obj)
	{
		obj.AddComponent<CarriageCareDrag>();
		obj.AddComponent<FBE>();
		if(obj.name=="hammer")
		{
			GameObject.Find("hammer").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("hcollider").GetComponent<BoxCollider>().enabled=true;
			// A fixed part has lost its collider, so it takes no second hit.
			for(int i=0;i<parts.Length;i++)
			{
				if(GameObject.Find(parts[i]).GetComponent<BoxCollider>())
					GameObject.Find(parts[i]).GetComponent<BoxCollider>().enabled=true;
			}
		}
		if(obj.name=="welder")
		{
			GameObject.Find("wcollider").GetComponent<BoxCollider>().enabled=true;
			for(int i=1;i<=6;i++)
			{
				GameObject.Find("crack"+i).GetComponent<BoxCollider>().enabled=true;
			}
		}
		// The brush collider is made a trigger so it passes over the bubbles, as the body brush does.
		if(obj.name=="brush")
		{
			GameObject.Find("brush").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("brush").GetComponent<BoxCollider>().isTrigger=true;
			for(int i=1;i<=5;i++)
			{
				GameObject.Find("bubble"+i).GetComponent<BoxCollider>().enabled=true;
			}
		}
		// The brush switched each bubble off once it was lathered; the shower rinses them.
		if(obj.name=="shower")
		{
			for(int i=1;i<=5;i++)
			{
				GameObject.Find("bubble"+i).GetComponent<BoxCollider>().enabled=true;
			}
		}
		if(obj.name=="blower")
		{
			for(int i=1;i<=5;i++)
			{
				GameObject.Find("splash"+i).GetComponent<BoxCollider>().enabled=true;
			}
		}
	}

	/// <summary>
	/// Advances to the next step: calls 1 to 6 enable btn1 to btn6, the seventh brings the next
	/// button in.
	/// </summary>
	void btn_On(){
		btncount++;
		Debug.Log("" + btncount);
		if(btncount<=6)
		{
			GameObject.Find("btn" + btncount).AddComponent<ButtonEffect>();
			GameObject.Find("btn" + btncount).GetComponent<tk2dButton>().enabled=true;
		}
		else
		{
			Debug.Log("End");
			GameObject.Find("Princess").GetComponent<Princess>().comeNext();
		}
	}

	//button pressed
	void washbutton(int num){
		Destroy(GameObject.Find( "btn" + btncount).GetComponent<ButtonEffect>());
		iTween.Stop(GameObject.Find( "btn" + btncount));
		GameObject.Find( "btn" + btncount).GetComponent<tk2dButton>().enabled=false;
		iTween.RotateTo(GameObject.Find( "btn" + btncount),iTween.Hash("z",0f,
			"time",.1f,
			"easetype",iTween.EaseType.linear));
		// The brush only advances the step; it becomes draggable when the bottle leaves.
		iTween.MoveTo(GameObject.Find(tools[num]),iTween.Hash("x",toolx[num],"y",tooly[num],
		                                                      "time",1f,"easetype",iTween.EaseType.spring,
		                                                      "oncomplete",num==3 ? "btn_On" : "addDragOnItems","oncompleteparams",GameObject.Find(tools[num]),
		                                                      "oncompletetarget",gameObject));
	}

	/// <summary>
	/// CollisionScript has set the hammer at the part and turned it: the hammer strikes by swinging
	/// back, and the part counts as fixed.
	/// </summary>
	public void rotate_Hammer(GameObject part)
	{
		hammercount++;
		Debug.Log("fixed " + part.name);
		MainMenu.playsound();
		iTween.RotateTo(GameObject.Find("hammer"),iTween.Hash("z",0f,"time",.3f,"delay",.3f,
		                                                      "easetype",iTween.EaseType.spring,
		                                                      "oncomplete","hammerBack",
		                                                      "oncompletetarget",gameObject));
	}

	/// <summary>
	/// Before the fifth part the hammer goes back to its place and is draggable again; after it, the
	/// hammer goes out.
	/// </summary>
	void hammerBack()
	{
		if(hammercount<5)
		{
			MainMenu.TaskParticle();
			iTween.MoveTo(GameObject.Find("hammer"),iTween.Hash("x",toolx[1],"y",tooly[1],
			                                                    "time",.5f,"easetype",iTween.EaseType.spring,
			                                                    "oncomplete","addDragOnItems","oncompleteparams",GameObject.Find("hammer"),
			                                                    "oncompletetarget",gameObject));
		}
		else
		{
			MainMenu.taskCompleteParticle();
			goOutside(GameObject.Find("hammer"));
		}
	}

	/// <summary>
	/// Sends a finished tool off screen and starts whatever follows it, depending on its name.
	/// </summary>
	public void goOutside(GameObject rAndwObject)
	{
		Debug.Log(rAndwObject);
		iTween.Resume(rAndwObject);
		iTween.MoveTo(rAndwObject,iTween.Hash("x",-7.95f,"y",-10f,"time",.5f,"delay",.1,
			"islocal",true,
			"easetype",iTween.EaseType.spring));
		// After the shampoo bottle leaves, the brush is slid in and made draggable.
		if(rAndwObject.name=="bottle")
			iTween.MoveTo(GameObject.Find("brush"),iTween.Hash("x",toolx[3],
			                                                   "time",1f,"delay",.1f,
			                                                   "easetype",iTween.EaseType.spring,
			                                                   "oncomplete","addDragOnItems","oncompleteparams",GameObject.Find("brush"),
			                                                   "oncompletetarget",gameObject));
		if(rAndwObject.name=="hammer" || rAndwObject.name=="welder" || rAndwObject.name=="brush" || rAndwObject.name=="shower" || rAndwObject.name=="blower")
		{
			btn_On();
		}
	}

	/// <summary>
	/// Plays the shampoo animation and grows the lather layer over 1 second; after 3 seconds
	/// stopAndGo ends the bottle step.
	/// </summary>
	public void shampDrops(GameObject bottle)
	{
		GameObject.Find("bottle").GetComponent<tk2dSpriteAnimator>().Play();
		GameObject.Find("slayer").GetComponent<tk2dSpriteAnimator>().Play();
		iTween.ScaleTo(GameObject.Find("slayer"),iTween.Hash("x",1f,"y", 1.46f,
		                                                     "time",1f,
		                                                     "easetype",iTween.EaseType.linear));
		Invoke("stopAndGo",3);
	}

	/// <summary>
	/// Shrinking the lather to zero ends the bottle step by sending the bottle out through goOutside.
	/// </summary>
	void stopAndGo()
	{
		GameObject.Find("bottle").GetComponent<tk2dSpriteAnimator>().Stop();
		GameObject.Find("slayer").GetComponent<tk2dSpriteAnimator>().Stop();
		iTween.ScaleTo(GameObject.Find("slayer"),iTween.Hash("x",0f,"y", 0f,
		                                                     "time",.5f,
		                                                     "easetype",iTween.EaseType.linear,
		                                                     "oncomplete","goOutside","oncompleteparams",GameObject.Find("bottle"),
		                                                     "oncompletetarget",gameObject));
	}
}
