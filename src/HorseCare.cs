/*
 * Runs a five-step horse-washing sequence. Buttons btn1 to btn5 are unlocked one at a time, and
 * pressing the live button slides a tool onto the screen. When the tool arrives it becomes
 * draggable, and the colliders of the scene objects it acts on are switched on. iTween oncomplete
 * callbacks chain the steps by naming methods on this object as strings, so renaming a method
 * silently breaks the chain. goOutside sends a finished tool away and, for most tools, calls
 * btn_On to unlock the next button. After the fifth step the legs and the hoof brush take over,
 * and the hoof brush leaving reveals the next button through comeNext.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HorseCare : MonoBehaviour {

	public ParticleEmitter p;
	public Particle[] particles;
	/// <summary>
	/// Number of the currently unlocked button: 1 to 5 select btn1 to btn5, and 6 means every wash
	/// step is done. Only btn_On increases it.
	/// </summary>
	public int btncount;

	void Start()
	{
		btncount=0;
		// Unlocks btn1, because btn_On raises the count from 0 to 1 before using it.
		btn_On();
	}

	
	/// <summary>
	/// Oncomplete target of the leg scale-ups; any object not named bleg or fleg is ignored. Adds
	/// DownArrowEffect to every child of the leg except the last two. For example, a leg with 5
	/// children gets it on children 0, 1 and 2, and a leg with 2 or fewer children gets none.
	/// </summary>
	void addArowEffect(GameObject leg)
	{
		if(leg.name=="bleg" || leg.name=="fleg")
		{
			// Dust particles stop as soon as either leg finishes appearing.
			GameObject.Find("lbdust_particles").GetComponent<ParticleSystem>().Stop();
			for(int i=0;i<leg.GetComponent<tk2dSprite>().transform.childCount-2;i++)
			{
				leg.GetComponent<tk2dSprite>().transform.GetChild(i).transform.gameObject.AddComponent<DownArrowEffect>();
			}
		}
	}
	/// <summary>
	/// Oncomplete target once a tool reaches its spot. It makes the tool draggable through
	/// CarriageCareDrag and FBE, then enables the colliders of the objects that tool works on. The
	/// bottle matches none of the names below, so it only gets the two components.
	/// </summary>
	void addDragOnItems(GameObject obj)
	{
		obj.AddComponent<CarriageCareDrag>();
		obj.AddComponent<FBE>();
		// churcha clears dust1 to dust4, with inclusive loop bounds. All four objects must exist
		// under these exact names, or GameObject.Find returns null and the GetComponent call
		// throws.
		if(obj.name=="churcha")
		{
			GameObject.Find("churcha").GetComponent<BoxCollider>().enabled=true;
			for(int i=1;i<=4;i++)
			{
				GameObject.Find("dust"+i).GetComponent<BoxCollider>().enabled=true;
			}
		}
		if(obj.name=="hbrush")
		{
			GameObject.Find("mud").GetComponent<BoxCollider>().enabled=true;
		}
		if(obj.name=="bbrush")
		{
			// bbrush is the only tool whose own collider is switched on here, and it is set as a
			// trigger.
			GameObject.Find("bbrush").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("bbrush").GetComponent<BoxCollider>().isTrigger=true;
			for(int i=1;i<=4;i++)
			{
				GameObject.Find("bubble"+i).GetComponent<BoxCollider>().enabled=true;
			}
		}
		if(obj.name=="hshower")
		{
			for(int i=1;i<=4;i++)
			{
				GameObject.Find("bubble"+i).GetComponent<BoxCollider>().enabled=true;
			}
		}
		if(obj.name=="lbrush")
		{
			for(int i=1;i<=4;i++)
			{
				GameObject.Find("hoof"+i).GetComponent<BoxCollider>().enabled=true;
			}
		}
	}

	/// <summary>
	/// Advances to the next step. For counts 1 to 5, the loop only matches i to btncount, so
	/// exactly one button gets a ButtonEffect and its tk2dButton enabled. At 6 the wash is
	/// finished: box shrinks to zero, bleg grows in after 0.5 s and gets its arrows, and lbrush
	/// slides to x 3.5 after 1 s and becomes draggable. Any later call repeats that end branch.
	/// </summary>
	void btn_On(){
		int i;
		btncount++;
		Debug.Log("" + btncount);
		if(btncount<=5)
		{
			for(i=1;i<=5;i++){
				if(btncount==i){
					GameObject.Find("btn" + i).AddComponent<ButtonEffect>();
					GameObject.Find("btn" + i).GetComponent<tk2dButton>().enabled=true;
				}
			}
		}
		else
		{
			Debug.Log("End");
			GameObject.Find("box").transform.localScale=new Vector3(0,0,0);
			iTween.ScaleTo(GameObject.Find("bleg"),iTween.Hash("x",1f,"y",1f,
				                                              "time",1f,"delay",.5f,
				                                              "easetype",iTween.EaseType.easeOutElastic,
				                                              "oncomplete","addArowEffect","oncompleteparams",GameObject.Find("bleg"),
				                                              "oncompletetarget",gameObject));
			iTween.MoveTo(GameObject.Find("lbrush"),iTween.Hash("x",3.5f,
			                                                    "time",1f,"delay",1f,
			                                                    "easetype",iTween.EaseType.spring,
			                                                    "oncomplete","addDragOnItems","oncompleteparams",GameObject.Find("lbrush"),
			                                                    "oncompletetarget",gameObject));
		}
	}

	//button pressed
	void washbutton(int num){
		// The button released is found from btncount, not num, so num only picks the tool. The
		// button loses its ButtonEffect, its tweens are stopped, its input is disabled and its
		// rotation eases back to 0 over 0.1 s.
		Destroy(GameObject.Find( "btn" + btncount).GetComponent<ButtonEffect>());
		iTween.Stop(GameObject.Find( "btn" + btncount));
		GameObject.Find( "btn" + btncount).GetComponent<tk2dButton>().enabled=false;
		iTween.RotateTo(GameObject.Find( "btn" + btncount),iTween.Hash("z",0f,
			"time",.1f,
			"easetype",iTween.EaseType.linear));
		// Tools 1, 2, 4 and 5 become draggable on arrival.
		if(num==1)
			iTween.MoveTo(GameObject.Find("churcha"),iTween.Hash("x",-3.92f,"y",-2.597623f,
                                                             "time",1f,
                                                             "easetype",iTween.EaseType.spring,
                                                             "oncomplete","addDragOnItems","oncompleteparams",GameObject.Find("churcha"),
                                                             "oncompletetarget",gameObject));
		if(num==2)
			iTween.MoveTo(GameObject.Find("hbrush"),iTween.Hash("x",-3.81f,"y",-2.077375f,
			                                                    "time",1f,"easetype",iTween.EaseType.spring,
			                                                    "oncomplete","addDragOnItems","oncompleteparams",GameObject.Find("hbrush"),
			                                                    "oncompletetarget",gameObject));
		// Tool 3 calls btn_On on arrival instead, so btn4 unlocks at once while bbrush waits
		// partway. bbrush only becomes draggable after the bottle leaves through goOutside.
		if(num==3)
			iTween.MoveTo(GameObject.Find("bbrush"),iTween.Hash("x",-1.471903f,"y",-2.597623f,
			                                                    "time",1f,"easetype",iTween.EaseType.spring,
			                                                    "oncomplete","btn_On",
			                                                    "oncompletetarget",gameObject));
		if(num==4)
			iTween.MoveTo(GameObject.Find("bottle"),iTween.Hash("x",-3.81f,"y",-2.077375f,"time",1f,"easetype",iTween.EaseType.spring,
			                                                    "oncomplete","addDragOnItems","oncompleteparams",GameObject.Find("bottle"),
			                                                    "oncompletetarget",gameObject));
		// Only this move uses local coordinates.
		if(num==5)
			iTween.MoveTo(GameObject.Find("hshower"),iTween.Hash("x",-4.29f,"y",-2.441299f,"islocal",true,"time",1f,"easetype",iTween.EaseType.spring,
			                                                     "oncomplete","addDragOnItems","oncompleteparams",GameObject.Find("hshower"),
			                                                     "oncompletetarget",gameObject));
	}

	/// <summary>
	/// Takes a tool off screen: any paused tween on it is resumed, and it slides to local (-7.95,
	/// -10) in 0.5 s after a 0.1 s delay. What happens next depends on the tool's name.
	/// </summary>
	public void goOutside(GameObject rAndwObject)
	{
		Debug.Log(rAndwObject);
		iTween.Resume(rAndwObject);
		iTween.MoveTo(rAndwObject,iTween.Hash("x",-7.95f,"y",-10f,"time",.5f,"delay",.1,
			"islocal",true,
			"easetype",iTween.EaseType.spring,
			"oncomplete","btn_On1",
			"oncompletetarget",gameObject));
		// When the bottle leaves, bbrush moves on to x -1.48 and becomes draggable. The bottle
		// does not call btn_On itself, so the step advances only when bbrush later leaves.
		if(rAndwObject.name=="bottle")
			iTween.MoveTo(GameObject.Find("bbrush"),iTween.Hash("x",-1.48f,
			                                                    "time",1f,"delay",.1f,
			                                                    "easetype",iTween.EaseType.spring,
			                                                    "oncomplete","addDragOnItems","oncompleteparams",GameObject.Find("bbrush"),
			                                                    "oncompletetarget",gameObject));
		// Each of these four tools unlocks the next button. hshower is the fifth step, so after it
		// btn_On takes its end branch.
		if(rAndwObject.name=="churcha" || rAndwObject.name=="hbrush" || rAndwObject.name=="bbrush" || rAndwObject.name=="hshower")
		{
			btn_On();
		}

		// bleg hands over to fleg: bleg shrinks to zero over 5 s while fleg starts growing after
		// 1.1 s, then fleg gets its arrows.
		if(rAndwObject.name=="bleg")
		{
			GameObject.Find("lbdust_particles").GetComponent<ParticleSystem>().Stop();
			iTween.ScaleTo(GameObject.Find("bleg"),iTween.Hash("x",0f,"y",0f,
				 														"time",5f,
				                                               			"easetype",iTween.EaseType.easeOutElastic,
				                                               			"oncompletetarget",gameObject));
			iTween.ScaleTo(GameObject.Find("fleg"),iTween.Hash("x",1f,"y",1f,
			                                              				"time",5f,"delay",1.1f,
				                                              			"easetype",iTween.EaseType.easeOutElastic,
				                                              			"oncomplete","addArowEffect","oncompleteparams",GameObject.Find("fleg"),
				                                              			"oncompletetarget",gameObject));
		}

		// The hoof brush is the last tool: fleg shrinks away and the next button is revealed.
		if(rAndwObject.name=="lbrush")
		{
			iTween.ScaleTo(GameObject.Find("fleg"),iTween.Hash("x",0f,"y",0f,
			                                                   "time",1f,
			                                                   "easetype",iTween.EaseType.easeOutElastic,
			                                                   "oncompletetarget",gameObject));
			comeNext();
		}

	}

	/// <summary>
	/// Makes nextbtn opaque, full size and clickable, then after 2.5 s slides it to (4, -2.43) over
	/// 1 s before adding its arrow effect.
	/// </summary>
	public void comeNext()
	{
		Debug.Log("comeNext");
		GameObject.Find("nextbtn").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
		GameObject.Find("nextbtn").transform.localScale=new Vector3(1,1,0);
		GameObject.Find("nextbtn").GetComponent<tk2dButton>().enabled=true;
		GameObject.Find("nextbtn").GetComponent<BoxCollider>().enabled=true;
		iTween.MoveTo(GameObject.Find("nextbtn"),iTween.Hash("x",4f,"y",-2.43f,
		                                              "time",1f,"delay",2.5f,
		                                              "easetype",iTween.EaseType.linear,
		                                              "oncomplete","addEffectOnNextbtn",
		                                              "oncompletetarget",gameObject));
	}

	void addEffectOnNextbtn()
	{
		// The check stops a repeated call from stacking a second LeftArrowEffect.
		if (!GameObject.Find("nextbtn").GetComponent<LeftArrowEffect>()) {
			GameObject.Find("nextbtn").AddComponent<LeftArrowEffect>();
		}
	}

	/// <summary>
	/// Plays the bottle and slayer animations and grows slayer, with both objects found by name.
	/// stopAndGo runs 3 s later, so the bottle leaves about 3.5 s after this call.
	/// </summary>
	public void shampDrops(GameObject bottle)
	{
		GameObject.Find("bottle").GetComponent<tk2dSpriteAnimator>().Play();
		GameObject.Find("slayer").GetComponent<tk2dSpriteAnimator>().Play();
		iTween.ScaleTo(GameObject.Find("slayer"),iTween.Hash("x",1f,"y", 1.46f,
		                                                                 "time",1f,
		                                                                 "easetype",iTween.EaseType.linear,
		                                                                 "oncomplete","goOutside1","oncompleteparams",GameObject.Find("bottle"),
		                                                                 "oncompletetarget",gameObject));
		// Invoke takes the method name as a string; the 3 s delay outlasts the 1 s grow.
		Invoke("stopAndGo",3);
	}

	/// <summary>
	/// Stops both animations and shrinks slayer to zero in 0.5 s, then sends the bottle out through
	/// goOutside.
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


	void Update () {
	}
}
