/*
 * Lets the player drag a tool or item sprite with the mouse, then undoes the press effects on
 * release. OnMouseDown saves the grab offset and, depending on the object's name or tag, brings
 * hint arrows forward, starts sounds and particles and lifts the sprite's sorting order.
 * OnMouseDrag keeps the object under the cursor, clamps some tools and toggles particles for
 * brush-like tools. OnMouseUp reverses those changes and snaps the object back to the local
 * position saved in Start. Each handler raises its matching event last.
 */
using UnityEngine;

/// <summary>
/// Unity only sends the OnMouse messages to objects with a collider, so this collider is what makes
/// the object clickable.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class CarriageCareDrag : MonoBehaviour
{

	
	/// <summary>
	/// Not assigned in this class, so its z stays at the default 0, the depth passed to every
	/// ScreenToWorldPoint call.
	/// </summary>
	private Vector3 screenPoint;
	/// <summary>
	/// World gap between object and cursor at press time; adding it while dragging keeps the
	/// grabbed point under the cursor.
	/// </summary>
	private Vector3 offset;
	
	/// <summary>
	/// Each event fires after all name and tag branches have run, so subscribers see the object
	/// already moved, sorted or restored.
	/// </summary>
	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;
	
	private bool first=true,sec=true;
	public Vector3 my_position;
	public GameObject[] ar1;
	/// <summary>
	/// vec1 holds a position recorded on an earlier drag frame, and a is 1 while it is held; see
	/// OnMouseDrag.
	/// </summary>
	public Vector3 vec1;
	public int a=0,b=0,c;
	/// <summary>
	/// Static, so every instance shares it, and each Start sets it to 100; bbowl and allbox raise
	/// and lower child sprite orders by this amount.
	/// </summary>
	public static int sortingNumber;

	void Start()
	{
		my_position=transform.localPosition;
		sortingNumber=100;
	
	}
	
	
	void OnMouseDown() {
		
		// Example: with the object at (1,0) and the cursor at (1.5,0.2) the offset is (-0.5,-0.2),
		// so dragging the cursor to (3,1) puts the object at (2.5,0.8).
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenPoint.z));
		// Names and tags are tested separately, so one press can enter several branches.
		// GameObject.Find returns null for missing or inactive objects, so every named hint and
		// effect object must be active.
		if(transform.name=="welder")
		{
			for(int i=1;i<=6;i++)
			{
				// Order 130 draws the hint arrows in front while the tool is held; OnMouseUp sets
				// them back to -8.
				GameObject.Find("wArrow"+i).GetComponent<tk2dSprite>().SortingOrder=130;
			}	
			
			OnPickGameObject (gameObject);
		}
		if(transform.name=="hammer")
		{
			for(int i=1;i<=5;i++)
			{
				GameObject.Find("hArrow"+i).GetComponent<tk2dSprite>().SortingOrder=130;
			}
			
			OnPickGameObject (gameObject);
			
		}
		// The bowl skips OnPickGameObject: its own order becomes sortingNumber and each child is
		// raised by the same amount. OnMouseUp subtracts it again, so the children keep their
		// offsets relative to the bowl.
		if(transform.name=="bbowl")
		{

			iTween.Pause(gameObject);
			gameObject.transform.localScale = new Vector3(1,1,0);

			GameObject.Find("cArrow").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			gameObject.GetComponent<tk2dSprite>().SortingOrder=sortingNumber;
			
			for(int i=0;i<gameObject.GetComponent<tk2dSprite>().transform.childCount;i++)
			{
				gameObject.GetComponent<tk2dSprite>().transform.GetChild(i).transform.gameObject.GetComponent<tk2dSprite>().SortingOrder+=sortingNumber;
			}
		}
		if(transform.name=="brush")
		{
			for(int i=1;i<=5;i++)
			{
				GameObject.Find("bArrow"+i).GetComponent<tk2dSprite>().SortingOrder=130;
			}
			
			OnPickGameObject (gameObject);
		}
		if(transform.name=="bottle")
		{
			GameObject.Find("botArrow").GetComponent<tk2dSprite>().SortingOrder=130;
			OnPickGameObject (gameObject);
		}
		
		if(transform.name=="shower")
		{		
			// Water and sound start only when the particles are stopped, so pressing again while
			// they play does not restart them.
			if(transform.name=="shower" && GameObject.Find("water_particles").GetComponent<ParticleSystem>().isStopped==true)
			{
				GameObject.Find("shower").GetComponent<AudioSource>().Play();
				GameObject.Find("water_particles").GetComponent<ParticleSystem>().Play();
			}
			
			for(int i=1;i<=5;i++)
			{
				GameObject.Find("sArrow"+i).GetComponent<tk2dSprite>().SortingOrder=130;
			}
			// Child 0's collider is enabled only while the tool is held; OnMouseUp disables it for
			// shower, blower and hshower.
			gameObject.GetComponent<tk2dSprite>().transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>().enabled=true;
			OnPickGameObject (gameObject);
		}
		if(transform.name=="blower")
		{		
			GameObject.Find("blower").GetComponent<AudioSource>().Play();
			for(int i=1;i<=5;i++)
			{
				GameObject.Find("bbArrow"+i).GetComponent<tk2dSprite>().SortingOrder=130;
			}
			gameObject.GetComponent<tk2dSprite>().transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>().enabled=true;
			OnPickGameObject (gameObject);
			
			if(transform.name=="blower" && GameObject.Find("air_particles").GetComponent<ParticleSystem>().isStopped==true)
			{
				GameObject.Find("blower").GetComponent<AudioSource>().Play();
				GameObject.Find("air_particles").GetComponent<ParticleSystem>().Play();
			}
		}
		if(transform.name=="churcha")
		{
			for(int i=1;i<=4;i++)
			{
				GameObject.Find("dArrow"+i).GetComponent<tk2dSprite>().SortingOrder=130;
			}
			OnPickGameObject (gameObject);
		}
		if(transform.name=="hbrush")
		{
			GameObject.Find("mArrow").GetComponent<tk2dSprite>().SortingOrder=130;
			OnPickGameObject (gameObject);
		}
		if(transform.name=="bbrush")
		{
			for(int i=1;i<=4;i++)
			{
				GameObject.Find("bArrow"+i).GetComponent<tk2dSprite>().SortingOrder=130;
			}
			OnPickGameObject (gameObject);
		}
		if(transform.name=="hshower")
		{		
			if(transform.name=="hshower" && GameObject.Find("water_particles").GetComponent<ParticleSystem>().isStopped==true)
			{
				GameObject.Find("hshower").GetComponent<AudioSource>().Play();
				GameObject.Find("water_particles").GetComponent<ParticleSystem>().Play();
				
			}
			
			for(int i=1;i<=4;i++)
			{
				GameObject.Find("sArrow"+i).GetComponent<tk2dSprite>().SortingOrder=130;
			}

			gameObject.GetComponent<tk2dSprite>().transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>().enabled=true;
			OnPickGameObject (gameObject);
		}
		if(transform.name=="lbrush")
		{
			for(int i=1;i<=4;i++)
			{
				GameObject.Find("lArrow"+i).GetComponent<tk2dSprite>().SortingOrder=130;
			}
			gameObject.GetComponent<tk2dSprite>().transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>().enabled=true;
			OnPickGameObject (gameObject);
			
		}
		
		if(gameObject.transform.tag=="carrot")
		{
			
			
			GameObject.Find("fArrow").GetComponent<tk2dSprite>().SortingOrder=130;
			// Loops the fArrow hint toward a fixed point, 2 seconds per cycle, with an elastic
			// ease.
			iTween.MoveTo(GameObject.Find("fArrow"),iTween.Hash(
				"x", 2.967389f, "y", -0.26f, 
				"time", 2f, 
				"easetype", iTween.EaseType.easeOutElastic, 
				"loopType", iTween.LoopType.loop
				));
			OnPickGameObject (gameObject);
			
		}
	
		if(gameObject.transform.tag=="coin")
		{
			OnPickGameObject (gameObject);
		}
		if(transform.name=="character")
		{
			// The character also skips OnPickGameObject and gets a fixed order of 100. The Arrow
			// hint is made opaque here and transparent on release.
			iTween.Pause(gameObject);
			gameObject.transform.localScale = new Vector3(1,1,0);
			
			GameObject.Find("Arrow").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			gameObject.GetComponent<tk2dSprite>().SortingOrder=100;
		}
		
		
		if (ActionDownEvent != null) {
			ActionDownEvent ();
		}
	}
	
	/// <summary>
	/// Pauses iTween, resets the scale and adds 100 to the sorting order. OnReleaseGameObject
	/// undoes each step, so the two calls must stay paired or the order ends up 100 off.
	/// </summary>
	private void OnPickGameObject (GameObject onPick)
	{
		
		iTween.Pause(onPick);
		onPick.transform.localScale = new Vector3(1,1,0);
		onPick.GetComponent<tk2dSprite>().SortingOrder+=100;
	}
	
	void OnMouseDrag() {
		
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenPoint.z);
		
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		
		// The unclamped position is set first, then overwritten for tools with bounds; z is always
		// forced to 0.
		gameObject.transform.position=new Vector3(curPosition.x,curPosition.y,0f);
		if(transform.name=="shower"||transform.name=="hshower")
		{
			// Example: a cursor at world (4,0) puts the shower at (3.11,-0.69).
			gameObject.transform.position=new Vector3(Mathf.Clamp(curPosition.x,-5.480242f,3.11f),Mathf.Clamp(curPosition.y,-5.8f,-0.69f),0f);
		}
		if(transform.name=="welder")
		{
			gameObject.transform.position=new Vector3(Mathf.Clamp(curPosition.x,-2.478638f,5.78f),Mathf.Clamp(curPosition.y,-5.39f,-0.7f),0f);
		}
		

		// When a is 0, this frame stores the current position in vec1 and sets a to 1.
		if(a==0){
			vec1=transform.position;
			a=1;
		}
		// If the position differs from the stored one, a is cleared, which lets the box check
		// below start particles; the next frame records the new position.
		if(vec1!=transform.position)
		{
			a=0;
			b=0;
		}
		if(transform.name=="brush"||transform.name=="bbrush"||transform.name=="churcha"||transform.name=="lbrush")
		{
			// The nested tests form a box: x strictly between -4.26 and 3, y strictly between -2
			// and 1.62. Particles start only inside it, and only on a frame where a is 0.
			if(gameObject.transform.position.x>-4.26f)
			{
				if(gameObject.transform.position.y>-2f)
				{
					if(gameObject.transform.position.x<3f)
					{
						if(gameObject.transform.position.y<1.62f && a==0)
						{
							
							if(transform.name=="brush"||transform.name=="bbrush")
							{
								GameObject.Find("bubble_particles").GetComponent<ParticleSystem>().Play();
							}
							if(transform.name=="churcha")
							{
								GameObject.Find("dust_particles").GetComponent<ParticleSystem>().Play();
							}	
							if(transform.name=="churcha" || transform.name=="lbrush")
							{
								GameObject.Find("lbdust_particles").GetComponent<ParticleSystem>().Play();
							}	
						}
					}
				}
			}
			// Runs on any frame where a is 1 and the position equals vec1, including the frame
			// that just recorded it. It stops the same particle systems the box check starts.
			if(a==1 && vec1==transform.position)
			{
				if(transform.name=="brush"||transform.name=="bbrush")
				{
					GameObject.Find("bubble_particles").GetComponent<ParticleSystem>().Stop();
				}
				if(transform.name=="churcha")
				{
					GameObject.Find("dust_particles").GetComponent<ParticleSystem>().Stop();
				}	
				if(transform.name=="churcha" || transform.name=="lbrush")
				{
					GameObject.Find("lbdust_particles").GetComponent<ParticleSystem>().Stop();
				}	
			}
		}
		if (ActionMoveEvent != null) {
			ActionMoveEvent ();
		}
		
		
	}
	
	/// <summary>
	/// Also moves this component's own object to my_position, so callers pass their own gameObject.
	/// </summary>
	private void OnReleaseGameObject (GameObject onRelease)
	{
		gameObject.transform.localPosition=my_position;
		iTween.Resume(onRelease);
		onRelease.transform.localScale = new Vector3(1,1,0);
		onRelease.GetComponent<tk2dSprite>().SortingOrder-=100;
	}

	void OnMouseUp()
	{
		Cursor.visible=true;
		if(transform.name=="welder")
		{
			GameObject.Find("welder").GetComponent<AudioSource>().Stop();
			GameObject.Find("Flare").GetComponent<ParticleSystem>().Stop();
			for(int i=1;i<=6;i++)
			{
				GameObject.Find("wArrow"+i).GetComponent<tk2dSprite>().SortingOrder=-8;
			}	
			OnReleaseGameObject (gameObject);
		}
		if(transform.name=="hammer")
		{
			for(int i=1;i<=5;i++)
			{
				GameObject.Find("hArrow"+i).GetComponent<tk2dSprite>().SortingOrder=-8;
			}
			
			OnReleaseGameObject (gameObject);
			
		}
		if(gameObject.transform.tag=="coin")
		{
			GameObject.Find("Arrow").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			OnReleaseGameObject (gameObject);
		}
		
		// Resets every allbox-tagged object to full scale, resumes its animation and re-enables
		// its collider. This object's order goes to 0, and its children drop by sortingNumber
		// unless it is named saltbottle.
		if(gameObject.transform.tag=="allbox")
		{
			gameObject.transform.localPosition=my_position;
			GameObject.Find("Arrow").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
				
			foreach(GameObject obj in GameObject.FindGameObjectsWithTag ("allbox"))
			{
				obj.transform.localScale = new Vector3(1,1,0);
				iTween.Resume(obj);
				obj.GetComponent<BoxCollider>().enabled=true;
			}
			
			gameObject.GetComponent<tk2dSprite>().SortingOrder=0;
			if(gameObject.name!="saltbottle")
			{
				for(int i=0;i<gameObject.GetComponent<tk2dSprite>().transform.childCount;i++)
				{
					gameObject.GetComponent<tk2dSprite>().transform.GetChild(i).transform.gameObject.GetComponent<tk2dSprite>().SortingOrder-=sortingNumber;
				}
			}
		}
		if(transform.name=="bbowl")
		{
			gameObject.transform.localPosition=my_position;
			iTween.Resume(gameObject);
			gameObject.transform.localScale = new Vector3(1,1,0);
			// Mirrors the press: order 0, and the children lowered by the sortingNumber they were
			// raised by.
			gameObject.GetComponent<tk2dSprite>().SortingOrder=0;	
			
			for(int i=0;i<gameObject.GetComponent<tk2dSprite>().transform.childCount;i++)
			{
				gameObject.GetComponent<tk2dSprite>().transform.GetChild(i).transform.gameObject.GetComponent<tk2dSprite>().SortingOrder-=sortingNumber;
			}
		}
		if(transform.name=="brush")
		{
			for(int i=1;i<=5;i++)
			{
				GameObject.Find("bArrow"+i).GetComponent<tk2dSprite>().SortingOrder=-8;
			}
			OnReleaseGameObject (gameObject);
		}
		if(transform.name=="bottle")
		{
			GameObject.Find("botArrow").GetComponent<tk2dSprite>().SortingOrder=-8;
			OnReleaseGameObject (gameObject);
		}
		if(transform.name=="shower")
		{		
			if(transform.name=="shower" && GameObject.Find("water_particles").GetComponent<ParticleSystem>().isPlaying)
			{
				GameObject.Find("shower").GetComponent<AudioSource>().Stop();
				GameObject.Find("water_particles").GetComponent<ParticleSystem>().Stop();
			}
			for(int i=1;i<=5;i++)
			{
				GameObject.Find("sArrow"+i).GetComponent<tk2dSprite>().SortingOrder=-8;
			}
			gameObject.GetComponent<tk2dSprite>().transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>().enabled=false;
			OnReleaseGameObject (gameObject);
		}
		if(transform.name=="blower")
		{		
			GameObject.Find("blower").GetComponent<AudioSource>().Stop();
			for(int i=1;i<=5;i++)
			{
				GameObject.Find("bbArrow"+i).GetComponent<tk2dSprite>().SortingOrder=-8;
			}
			gameObject.GetComponent<tk2dSprite>().transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>().enabled=false;
			OnReleaseGameObject (gameObject);
			
			if(transform.name=="blower" && GameObject.Find("air_particles").GetComponent<ParticleSystem>().isPlaying)
			{
				GameObject.Find("blower").GetComponent<AudioSource>().Stop();
				GameObject.Find("air_particles").GetComponent<ParticleSystem>().Stop();
			}
		}
		if(transform.name=="churcha")
		{
			for(int i=1;i<=4;i++)
			{
				GameObject.Find("dArrow"+i).GetComponent<tk2dSprite>().SortingOrder=-8;
			}
			OnReleaseGameObject (gameObject);
		}
		if(transform.name=="hbrush")
		{
			GameObject.Find("mArrow").GetComponent<tk2dSprite>().SortingOrder=-8;
			OnReleaseGameObject (gameObject);
		}
		if(transform.name=="bbrush")
		{
			for(int i=1;i<=4;i++)
			{
				GameObject.Find("bArrow"+i).GetComponent<tk2dSprite>().SortingOrder=-8;
			}
			OnReleaseGameObject (gameObject);
		}
		if(transform.name=="hshower")
		{		
			if(transform.name=="hshower" && GameObject.Find("water_particles").GetComponent<ParticleSystem>().isPlaying)
			{
				GameObject.Find("hshower").GetComponent<AudioSource>().Stop();
				GameObject.Find("water_particles").GetComponent<ParticleSystem>().Stop();
			}
			
			for(int i=1;i<=4;i++)
			{
				GameObject.Find("sArrow"+i).GetComponent<tk2dSprite>().SortingOrder=-8;
			}
			
			gameObject.GetComponent<tk2dSprite>().transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>().enabled=false;
			OnReleaseGameObject (gameObject);
		}
		if(transform.name=="lbrush")
		{

			for(int i=1;i<=4;i++)
			{
				GameObject.Find("lArrow"+i).GetComponent<tk2dSprite>().SortingOrder=-8;
			}
			// For lbrush the child collider is left enabled after release.
			gameObject.GetComponent<tk2dSprite>().transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>().enabled=true;
			OnReleaseGameObject (gameObject);
		}
		if(gameObject.transform.tag=="carrot")
		{
			
				GameObject.Find("fArrow").GetComponent<tk2dSprite>().SortingOrder=-8;
			OnReleaseGameObject (gameObject);
			
		}
		
		if(transform.name=="joystick"){
			gameObject.transform.localPosition=my_position;
		}
		if(transform.name=="lchildbox")
		{
			// Snaps the box to lchild's x and y; converting the Vector2 to a Vector3 sets z to 0.
			gameObject.transform.localPosition=new Vector2(GameObject.Find("lchild").transform.localPosition.x, GameObject.Find("lchild").transform.localPosition.y);
		}
		if(transform.name=="rchildbox")
		{
			gameObject.transform.localPosition=new Vector2(GameObject.Find("rchild").transform.localPosition.x, GameObject.Find("rchild").transform.localPosition.y);
		}
		if(transform.name=="character"){
			gameObject.transform.localPosition=my_position;
			GameObject.Find("Arrow").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			gameObject.transform.localScale = new Vector3(1,1,0);
			iTween.Resume(gameObject);
			
		}
		if (ActionUpEvent != null) {
			ActionUpEvent ();
		}
	}
}
