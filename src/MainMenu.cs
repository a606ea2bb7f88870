/*
 * Runs the title screen. On start it plays the background music if it is not already playing,
 * slides the title and buttons in, and sets up their looping animations. The tap handlers load
 * scene 1 or call the rating service. The static methods play named particle systems or a random
 * voice clip from any caller, and the random ones share the static t.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour {

	/// <summary>
	/// Shared by Start and the static helpers. It holds a whole number from 1 to 5, because
	/// Random.Range with int arguments excludes the upper bound, so "x"+t gives names such as
	/// voice3.
	/// </summary>
	public static float t;
	public bool fishDirestion;
	public string input;
	void Start () {
		t = 0;
			t = Random.Range (1, 6);
		if(!GameObject.Find("bgsound").GetComponent<AudioSource>().isPlaying){
			GameObject.Find("bgsound").GetComponent<AudioSource>().Play();
		}
		Screen.fullScreen = false;
		string str = "damage1";

		// Splitting on runs of non-digits turns damage1 into an empty string and 1. TryParse
		// rejects the empty piece, so input ends as "1", the last number found.
		string[] words= System.Text.RegularExpressions.Regex.Split(str, @"\D+");
		foreach (string s in words)
		{
			int i;
			if (int.TryParse(s, out i))
			{
				input = i.ToString();

			}
		}
		Debug.Log(" "+input);
		objects_ComeInside();
	}

	void objects_ComeInside()
	{
		// The ButtonEffect check lets the intro run only until start_Animation has added that
		// component.
		if(!GameObject.Find("playbtn").GetComponent<ButtonEffect>())
		{
			iTween.MoveTo(GameObject.Find("title"),iTween.Hash("y",1.000002f,"time",1f,
			                                                   "easetype",iTween.EaseType.spring));
			iTween.MoveTo(GameObject.Find("playbtn"),iTween.Hash("x",-3.858888f,"time",1f,"delay",2f,
			                                                     "easetype",iTween.EaseType.spring,
			                                                     "oncomplete","start_Animation",
			                                                     "oncompletetarget",gameObject));
			iTween.MoveTo(GameObject.Find("ratebtn"),iTween.Hash("y",-1.859037f,"time",1f,"delay",1.5f,
			                                                     "easetype",iTween.EaseType.spring));
		}
	}

	/// <summary>
	/// The added ButtonEffect also guards this block, so the rate spin (1080 degrees, three turns
	/// per 5 s), the play button pulse and the title ping-pong start only once. The last play
	/// button scale runs on every call.
	/// </summary>
	void start_Animation()
	{
		if(!GameObject.Find("playbtn").GetComponent<ButtonEffect>())
		{
			GameObject.Find("playbtn").AddComponent<ButtonEffect>();
			iTween.RotateTo(GameObject.Find("ratebtn"),iTween.Hash("z",1080.0f,
			                                                       "time",5f,"delay",.1f,
			                                                       "easetype",iTween.EaseType.easeOutElastic,
			                                                       "loopType",iTween.LoopType.loop));
			iTween.ScaleTo(GameObject.Find("playbtn"),iTween.Hash("x",1f,"y",1f,
			                                                      "time",5f,
			                                                      "easetype",iTween.EaseType.easeOutElastic,
			                                                      "loopType",iTween.LoopType.loop));
			iTween.ScaleTo(GameObject.Find("title"),iTween.Hash("x",1f,"y",1.06f,
			                                                    "time",1f,"delay",1f,
			                                                    "easetype",iTween.EaseType.easeInOutBack,
			                                                    "loopType",iTween.LoopType.pingPong));
		}
		iTween.ScaleTo(GameObject.Find("playbtn"),iTween.Hash("x",1f,"y",1f,
		                                                      "time",2f,
		                                                      "easetype",iTween.EaseType.easeOutElastic,
		                                                      "loopType",iTween.LoopType.loop));
	}



	void tab_OnPlay()
	{
		
			Debug.Log("tab_OnPlay");
		 	// Loads by build index, so the scene order in the build settings decides which scene
		 	// opens.
		 	Application.LoadLevel(1);

	}


	void tab_OnRate()
	{
		Debug.Log("tab_Onrate");
		TsAdsManager.RateUs ();
	}

	public static void taskCompleteParticle()
	{
		t = Random.Range (1, 6);
		// t picks one of finaltaskparticles1 to 5; a missing name makes GameObject.Find return
		// null and this line throw.
		GameObject.Find("finaltaskparticles"+t).GetComponent<ParticleSystem>().Play();
	}

	public static void TaskParticle()
	{
		GameObject.Find("subpar1").GetComponent<ParticleSystem>().Play();
	}
	public static void smallTaskParticle()
	{
		GameObject.Find("fixnewpar").GetComponent<ParticleSystem>().Play();
	}
	public static void nuggetTaskParticle()
	{
		GameObject.Find("nuggettaskparticle").GetComponent<ParticleSystem>().Play();
	}
	public static void packTaskParticle()
	{
		GameObject.Find("packtaskparticle").GetComponent<ParticleSystem>().Play();
	}
	public static void chickenTaskParticle()
	{
		GameObject.Find("chickentaskparticle").GetComponent<ParticleSystem>().Play();
	}

	public static void playsound()
	{
		t = Random.Range (1, 6);
		GameObject.Find("voice"+t).GetComponent<AudioSource>().Play();
	}

	void Update () {
		// Reapplied every frame, which keeps the screen in landscape-left.
		Screen.orientation=ScreenOrientation.LandscapeLeft;
	}
}
