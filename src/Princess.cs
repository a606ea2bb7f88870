/*
 * Steps through three stages by toggling their root objects. CarriageCare shows first, and each
 * tap on the next button advances countscene, shows an ad and swaps in HorseCare, then Final.
 * comeNext reveals the button the same way the HorseCare script does.
 */
using UnityEngine;

public class Princess : MonoBehaviour {
	
	public GameObject CarriageCare;
	public GameObject HorseCare;
	public GameObject Final;
	/// <summary>
	/// Taps counted so far; only 1 and 2 change stages, and higher values do nothing.
	/// </summary>
	public int countscene;
	void Start () {
		countscene = 0;
		CarriageCare.SetActive (true);
	}

	public void comeNext()
	{
		Debug.Log("comeNext");
		GameObject.Find("nextbtn").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
		GameObject.Find("nextbtn").transform.localScale=new Vector3(1,1,0);
		GameObject.Find("nextbtn").GetComponent<tk2dButton>().enabled=true;
		GameObject.Find("nextbtn").GetComponent<BoxCollider>().enabled=true;
		iTween.MoveTo(GameObject.Find("nextbtn"),iTween.Hash("x",4f,"y",-2.43f,"time",1f,"delay",2.5f,
		                                              "easetype",iTween.EaseType.linear,
		                                              "oncomplete","addEffectOnNextbtn",
		                                              "oncompletetarget",gameObject));
	}

	void addEffectOnNextbtn()
	{
		if (!GameObject.Find("nextbtn").GetComponent<LeftArrowEffect>()) {
			GameObject.Find("nextbtn").AddComponent<LeftArrowEffect>();
		}
	}

	/// <summary>
	/// Hides the button and parks it at a fixed local position before switching stages, so comeNext
	/// can bring it back for the next stage.
	/// </summary>
	void tap_next ()
	{
		if (GameObject.Find("nextbtn").GetComponent<LeftArrowEffect>()) {
			Destroy (GameObject.Find ("nextbtn").GetComponent<LeftArrowEffect> ());
		}
		iTween.Stop(GameObject.Find("nextbtn"));
		GameObject.Find("nextbtn").GetComponent<tk2dButton>().enabled=false;
		GameObject.Find("nextbtn").GetComponent<BoxCollider>().enabled=false;
		GameObject.Find("nextbtn").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
		GameObject.Find("nextbtn").transform.localScale=new Vector3(0,0,0);
		GameObject.Find("nextbtn").transform.localPosition=new Vector3(5.79f,.93f,-4.12f);
		countscene++;

			if(countscene==1)
			{
			TsAdsManager.ShowAdmobInterstitial();
			Debug.Log ("Done 1");
				CarriageCare.SetActive(false);
				HorseCare.SetActive(true);
			}
			if(countscene==2)
			{
			TsAdsManager.ShowUnityAd();
			Debug.Log ("Done 2");
			// After the second switch the button is destroyed, so GameObject.Find no longer finds
			// it.
			Destroy(GameObject.Find("nextbtn"));
				HorseCare.SetActive(false);
				Final.SetActive(true);
			}
	}


	void Update () {
		
	}
}
