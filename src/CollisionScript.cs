/*
 * Handles what happens when a tool's collider touches a target, choosing the case by this object's
 * name and the other object's name or tag. A target either fires once or fades in alpha steps.
 * When it is done, it loses its collider, its hint arrow is stopped and moved aside, and
 * noOfcracks counts it. When the count reaches the stage total, commonDestroy freezes the tool and
 * CarriageCare is told to go on. splitNumber takes the digits from the end of a target's name so
 * that the matching arrow object can be found.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class CollisionScript : MonoBehaviour {
	/// <summary>
	/// Number of finished targets in the current stage. Completion fires at 5 for the bubble, water
	/// and splash stages and at 6 for welding, which matches the six wArrow hints hidden for the
	/// welder.
	/// </summary>
	public int noOfcracks	;
	/// <summary>
	/// Holds the last number splitNumber found. Each call that finds digits overwrites it, and the
	/// arrow lookups below reuse it.
	/// </summary>
	public string input;
	// Use this for initialization
	void Start () {
		noOfcracks = 0;
	}

	/// <summary>
	/// Freezes a tool once its job is done: it cancels the tool's running tweens, snaps its scale
	/// back to 1, and removes the drag component and the FBE pingpong scaling so they stop acting
	/// on it.
	/// </summary>
	void commonDestroy(GameObject o)
    {
		iTween.Stop (o.gameObject);
		o.transform.localScale = new Vector2 (1f, 1f);

		// A short linear tween to the same scale, so iTween sends the stop message to this object
		// after 0.1 s.
		iTween.ScaleTo(o, iTween.Hash("x", 1f, "y", 1f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "stop" ,"oncompletetarget", gameObject));
		Destroy(o.GetComponent<CarriageCareDrag> ());
		Destroy(o.GetComponent<FBE> ());

		// The hammer keeps its BoxCollider, because the hammer branches disable it instead of
		// destroying it. Every other tool loses its collider.
		if(o.name!="hammer")
			Destroy(o.GetComponent<BoxCollider> ());

		// Moves the hint arrows to sorting order -8: five arrows for the hammer and six for the
		// welder. If an arrow is missing or inactive, GetComponent on the null Find result throws.
		if (o.name == "hammer")
		{
			for (int sort = 1; sort <= 5; sort++)
			{
				GameObject.Find("hArrow" + sort).GetComponent<tk2dSprite>().SortingOrder = -8;
			}
		}
		if(o.name=="welder")
		{
			for (int sort = 1; sort <= 6; sort++)
			{
				GameObject.Find("wArrow" + sort).GetComponent<tk2dSprite>().SortingOrder = -8;       
			}
		}
    }

	void OnTriggerEnter(Collider other)
	{		
		#region FOR HAMMER TOUCH
		// Hammer stage: this collider is a child of the hammer tool. Each of the five named
		// targets runs the same sequence, each with its own snap position.
		if (name == "hcollider")
		{
			if (other.name == "bstand1")
			{
				// Destroying the target's collider makes the target fire only once. Disabling this
				// collider and the parent's collider stops further contacts until something
				// re-enables them.
				Destroy(other.GetComponent<BoxCollider>() );
				GetComponent<BoxCollider>().enabled = false;
				gameObject.transform.parent.transform.GetComponent<BoxCollider>().enabled = false;
				commonDestroy(gameObject.transform.parent.transform.gameObject);
				// Puts the hammer at a fixed local position chosen for this target.
				gameObject.transform.parent.transform.gameObject.transform.localPosition = new Vector3 (-2.058194f, 1.19186f);

				// Strike pose: turns the hammer to -56.29 degrees on z after a 0.1 s delay, which
				// is the same length as the scale tween started in commonDestroy.
				iTween.RotateTo (GameObject.Find ("hammer"), iTween.Hash ("z", -56.29f, "time", 0.01f, "delay", 0.1f, "easetype", iTween.EaseType.linear));

				// For example, bstand1 gives 1, so hArrow1 is stopped and parked at (10,10).
				string sname = splitNumber(other.name);
				iTween.Stop(GameObject.Find("hArrow"+sname));
				GameObject.Find("hArrow"+sname).transform.localPosition = new Vector2(10,10);
				sname = null;
				// The target goes to CarriageCare.rotate_Hammer last, after the hammer has been
				// frozen and placed.
				GameObject.Find ("CarriageCare").GetComponent<CarriageCare> ().rotate_Hammer (other.gameObject);	
			}

			if (other.name == "fstand2")
			{
			
				Destroy(other.GetComponent<BoxCollider>() );
				GetComponent<BoxCollider>().enabled = false;
				gameObject.transform.parent.transform.GetComponent<BoxCollider>().enabled = false;
				commonDestroy(gameObject.transform.parent.transform.gameObject);
				gameObject.transform.parent.transform.gameObject.transform.localPosition =new Vector3( 0.97f,0.2699138f);      
				iTween.RotateTo (GameObject.Find ("hammer"), iTween.Hash ("z", -56.29f, "time", 0.01f, "delay", 0.1f, "easetype", iTween.EaseType.linear));		
				string sname = splitNumber(other.name);
				iTween.Stop(GameObject.Find("hArrow"+sname));
				GameObject.Find("hArrow"+sname).transform.localPosition = new Vector2(10,10);
				sname = null;
				GameObject.Find ("CarriageCare").GetComponent<CarriageCare> ().rotate_Hammer (other.gameObject);	

			}
			if (other.name == "backtyre3")
			{
				Destroy(other.GetComponent<BoxCollider>() );
				GetComponent<BoxCollider>().enabled = false;
				gameObject.transform.parent.transform.GetComponent<BoxCollider>().enabled = false;
				commonDestroy(gameObject.transform.parent.transform.gameObject);
				gameObject.transform.parent.transform.gameObject.transform.localPosition =new Vector3( -2.95468f,-1.130921f);  
				iTween.RotateTo (GameObject.Find ("hammer"), iTween.Hash ("z", -56.29f, "time", 0.01f, "delay", 0.1f, "easetype", iTween.EaseType.linear));		
				string sname = splitNumber(other.name);
				iTween.Stop(GameObject.Find("hArrow"+sname));
				GameObject.Find("hArrow"+sname).transform.localPosition = new Vector2(10,10);
				sname = null;
				GameObject.Find ("CarriageCare").GetComponent<CarriageCare> ().rotate_Hammer (other.gameObject);	
			}
			if (other.name == "fronttyre4")
			{
				Destroy(other.GetComponent<BoxCollider>() );
				GetComponent<BoxCollider>().enabled = false;
				gameObject.transform.parent.transform.GetComponent<BoxCollider>().enabled = false;
				commonDestroy(gameObject.transform.parent.transform.gameObject);
				gameObject.transform.parent.transform.gameObject.transform.localPosition =new Vector3( 1.647164f,-1.408934f);      
				iTween.RotateTo (GameObject.Find ("hammer"), iTween.Hash ("z", -56.29f, "time", 0.01f, "delay", 0.1f, "easetype", iTween.EaseType.linear));
				string sname = splitNumber(other.name);
				iTween.Stop(GameObject.Find("hArrow"+sname));
				GameObject.Find("hArrow"+sname).transform.localPosition = new Vector2(10,10);
				sname = null;
				GameObject.Find ("CarriageCare").GetComponent<CarriageCare> ().rotate_Hammer (other.gameObject);	
			}
			if (other.name == "pedal5")
			{
				Destroy(other.GetComponent<BoxCollider>() );
				GetComponent<BoxCollider>().enabled = false;
				gameObject.transform.parent.transform.GetComponent<BoxCollider>().enabled = false;
				commonDestroy(gameObject.transform.parent.transform.gameObject);
				gameObject.transform.parent.transform.gameObject.transform.localPosition =new Vector3( -1.694107f,-1.779036f);  
				iTween.RotateTo (GameObject.Find ("hammer"), iTween.Hash ("z", -56.29f, "time", 0.01f, "delay", 0.1f, "easetype", iTween.EaseType.linear));
				string sname = splitNumber(other.name);
				iTween.Stop(GameObject.Find("hArrow"+sname));
				GameObject.Find("hArrow"+sname).transform.localPosition = new Vector2(10,10);
				sname = null;
				GameObject.Find ("CarriageCare").GetComponent<CarriageCare> ().rotate_Hammer (other.gameObject);	
			}	
		}
		#endregion

		#region FOR SHAMPOO BRUSH
		// Shampoo stage: the brush touching the bottle hides botArrow and removes the brush
		// collider. It then freezes the bottle at a fixed spot and hands it to shampDrops.
		if (name == "brush" && other.name == "bottle")
        {
			GameObject.Find ("botArrow").GetComponent<tk2dSprite> ().SortingOrder = -8;
			Destroy(gameObject.GetComponent<BoxCollider> ());
			other.gameObject.GetComponent<BoxCollider> ().enabled = false;
			commonDestroy(other.gameObject);
			other.gameObject.transform.localPosition = new Vector2 (-2.21f, -2.077375f);       
			GameObject.Find("CarriageCare").GetComponent<CarriageCare>().shampDrops(other.gameObject);		
        }
		#endregion

		#region SOAP
		// Soap stage: each time the brush enters a bubble, the bubble's alpha rises by 0.1. Once
		// alpha reaches 1, the next entry counts that bubble as done.
		if (name == "brush" && other.tag == "bubbles")
		{
			if(other.GetComponent<tk2dSprite>().color.a<1)
				other.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,other.GetComponent<tk2dSprite>().color.a+0.1f);
			else
			{
				other.gameObject.GetComponent<BoxCollider> ().enabled = false;

				string sname = splitNumber(other.name);
				// splitNumber has just set input, so input names the same arrow as sname.
				iTween.Stop(GameObject.Find("bArrow"+input));
				GameObject.Find("bArrow"+sname).transform.localPosition = new Vector2(10,10);
				sname = null;

				noOfcracks++;

				// On the fifth bubble, the counter resets, bubble_particles stop, and the brush is
				// frozen and sent out through goOutside. Earlier bubbles only get the per-task
				// sound and particles.
				if (noOfcracks == 5) 
				{
					MainMenu.playsound ();
					MainMenu.taskCompleteParticle ();

					noOfcracks = 0;
					Debug.Log("Done Bubbles On");				
					GameObject.Find("bubble_particles").GetComponent<ParticleSystem>().Stop();
					commonDestroy (gameObject);				
					GameObject.Find("CarriageCare").GetComponent<CarriageCare>().goOutside(gameObject);				
				} 
				else 
				{
					MainMenu.playsound();
					MainMenu.TaskParticle ();				
				}			
			}
		}
		#endregion

		#region WATER
		// Water stage, the reverse of soap: each entry lowers a bubble's alpha by 0.1 and raises
		// the matching splash sprite's alpha by 0.1, so bubble3 fades as splash3 appears. Once
		// alpha is 0 or below, the next entry counts the bubble.
		if (name == "scollider" && other.tag == "bubbles")
		{

			if(other.GetComponent<tk2dSprite>().color.a>0)
			{
				other.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,other.GetComponent<tk2dSprite>().color.a-0.1f);
				string sname =splitNumber(other.name);
				GameObject.Find("splash"+sname).GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,GameObject.Find("splash"+sname).GetComponent<tk2dSprite>().color.a+ 0.1f);
			}
			else
			{
				Destroy(other.GetComponent<BoxCollider>() );
				string sname =splitNumber(other.name);
				iTween.Stop(GameObject.Find("sArrow"+input));
				GameObject.Find("sArrow"+sname).transform.localPosition = new Vector2(10,10);
				sname = null;


				noOfcracks++;

				if (noOfcracks == 5) 
				{
					MainMenu.playsound ();
					MainMenu.taskCompleteParticle();

					GameObject.Find("shower").GetComponent<AudioSource>().Stop();
					Debug.Log("Done Remove Bubbles ");
					// The water particles are stopped only when this collider's parent is named
					// shower and the particles are still playing.
					if(transform.parent.name=="shower")
					{
						if(GameObject.Find("water_particles").GetComponent<ParticleSystem>().isPlaying)
						{
							GameObject.Find("shower").GetComponent<AudioSource>().Stop();
							GameObject.Find("water_particles").GetComponent<ParticleSystem>().Stop();

						}
					}
					noOfcracks=0;
					commonDestroy(gameObject.transform.parent.transform.gameObject);
					GameObject.Find("CarriageCare").GetComponent<CarriageCare>().goOutside(gameObject.transform.parent.transform.gameObject);
				}
				else
				{
					MainMenu.playsound();
					MainMenu.TaskParticle();
				}
			}
		}
		#endregion

		#region Blower
		// Blower stage: each entry fades a splash by 0.1 alpha. Once it has faded out, the next
		// entry removes its collider and counts it. The fifth splash stops the blower sound and
		// air_particles and sends the blower out.
		if (name == "bbcollider" && other.tag == "splash")
		{			
			if(other.GetComponent<tk2dSprite>().color.a>0)
			{
				other.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,other.GetComponent<tk2dSprite>().color.a-0.1f);

			}
			else
			{
				Destroy(other.GetComponent<BoxCollider>() );
				string sname =splitNumber(other.name);
				iTween.Stop(GameObject.Find("bbArrow"+input));
				GameObject.Find("bbArrow"+sname).transform.localPosition = new Vector2(10,10);
				sname = null;

				noOfcracks++;
								
				if(noOfcracks == 5)
				{
					MainMenu.playsound ();
					MainMenu.taskCompleteParticle();

					GameObject.Find("blower").GetComponent<AudioSource>().Stop();
					noOfcracks = 0;
					if(GameObject.Find("air_particles").GetComponent<ParticleSystem>().isPlaying)
					{
						GameObject.Find("blower").GetComponent<AudioSource>().Stop();
						GameObject.Find("air_particles").GetComponent<ParticleSystem>().Stop();
					}
					Debug.Log("Done Splash on ");
					commonDestroy(gameObject.transform.parent.transform.gameObject);
					GameObject.Find("CarriageCare").GetComponent<CarriageCare>().goOutside(gameObject.transform.parent.transform.gameObject);
				}
				else
				{
					MainMenu.playsound();
					MainMenu.TaskParticle();
				}
			}

		}
		#endregion
	}

	void OnTriggerStay(Collider other)
	{
       #region WELDING
		// Welding runs in OnTriggerStay, so a crack fades by 0.01 alpha on every physics step the
		// welder stays on it, about 100 steps from full alpha. The sound and the Flare particles
		// run during that time.
		if (name == "wcollider" && other.tag == "cracks")
		{
			if(!GameObject.Find("welder").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("welder").GetComponent<AudioSource>().Play();
			}

			GameObject.Find("Flare").GetComponent<ParticleSystem>().Play();
			if(other.GetComponent<tk2dSprite>().color.a>0)
				other.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,other.GetComponent<tk2dSprite>().color.a-0.01f);
			else
			{
				GameObject.Find("welder").GetComponent<AudioSource>().Stop();
				GameObject.Find("Flare").GetComponent<ParticleSystem>().Stop();
				Destroy(other.GetComponent<BoxCollider>() );
				string sname =splitNumber(other.name);
				iTween.Stop(GameObject.Find("wArrow"+input));
				GameObject.Find("wArrow"+sname).transform.localPosition = new Vector2(10,10);
				sname = null;

				noOfcracks++;
				if (noOfcracks == 6)
				{
					MainMenu.playsound ();
					MainMenu.taskCompleteParticle ();
					Debug.Log("Done Welding");
					commonDestroy(gameObject.transform.parent.transform.gameObject);
					GameObject.Find("Flare").GetComponent<ParticleSystem>().Stop();
					GameObject.Find("CarriageCare").GetComponent<CarriageCare>().goOutside(gameObject.transform.parent.transform.gameObject);
				}
				else
				{
					MainMenu.playsound();
					MainMenu.TaskParticle();
				}

			}
		}
		#endregion		
	}

	/// <summary>
	/// Leaving a crack stops the weld sound and the Flare, so both run only while the welder is in
	/// contact with a crack.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (name == "wcollider" && other.tag == "cracks") 
		{
			GameObject.Find("welder").GetComponent<AudioSource>().Stop();
		    GameObject.Find("Flare").GetComponent<ParticleSystem>().Stop();
		}
	}

    /// <summary>
    /// Returns the last run of digits in objectname as an integer string and also stores it in
    /// input. A name with no digits returns the previous input unchanged.
    /// </summary>
    public string splitNumber(string objectname)
    {
        // backtyre3 splits into an empty string and 3. The empty piece fails TryParse, so 3 is
        // kept. Leading zeros are dropped, so a07 gives 7.
        string[] splits = Regex.Split(objectname, @"\D+");
       
        foreach (string value in splits)
        {
            int number;
            if (int.TryParse(value, out number))
            {
                input = number.ToString();
            }
        }
        return input;
    }

	// Update is called once per frame
	void Update () {
	}
}
