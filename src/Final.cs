/*
 * Runs the carrot-feeding finale: Start collects every carrot-tagged object, makes each draggable
 * and makes the first call to dragOnForChocolates. Each carrot fed to the horse goes through
 * carrotInsideMouth, whose scale tween calls dragOnForChocolates again to re-enable the remaining
 * carrots. The eleventh call, after ten carrots, starts the fire and explosion effects, puts the
 * end buttons under physics and, five seconds later, makes them clickable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Final : MonoBehaviour
{
    /// <summary>
    /// Static, so the list is shared by all instances and outlives the scene; Start appends to it
    /// without clearing it.
    /// </summary>
    public static List<GameObject> carrotArray = new List<GameObject>();
    /// <summary>
    /// Count of dragOnForChocolates calls: 1 after Start, then one more per carrot eaten.
    /// </summary>
    public int noitems;

    private void Start()
    {
        this.noitems = 0;
        foreach (GameObject carrot in GameObject.FindGameObjectsWithTag("carrot"))
        {
            carrotArray.Add(carrot);
            carrot.AddComponent<CarriageCareDrag>();
            carrot.AddComponent<FBE>();
        }
        this.dragOnForChocolates();
    }

    public void finalscenepar()
    {
        // mainpar tweens to local y -4.61 over 1.5 s; its oncomplete calls destroymainpar on this
        // object.
        iTween.MoveTo(GameObject.Find("mainpar"), iTween.Hash("y", -4.61f, "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "destroymainpar", "oncompletetarget", base.gameObject));
        GameObject.Find("firesound1").GetComponent<AudioSource>().Play();
    }

    private void destroymainpar()
    {
        GameObject.Find("firesound1").GetComponent<AudioSource>().Stop();
        GameObject.Find("firesound2").GetComponent<AudioSource>().Play();
        // endpar stops the second fire sound two seconds after the explosion starts.
        base.Invoke("endpar", 2f);
        UnityEngine.Object.Destroy(GameObject.Find("mainpar"));
        GameObject.Find("Explosion SubEmitter").GetComponent<ParticleSystem>().Play();
    }

    private void endpar()
    {
        GameObject.Find("firesound2").GetComponent<AudioSource>().Stop();
    }

    public void dragOnForChocolates()
    {
        this.noitems++;
        if (this.noitems <= 10)
        {
            // The first call, made from Start, only counts; later ones resume paused carrot tweens
            // and turn their colliders back on. Eaten carrots lost their tag in carrotInsideMouth,
            // so FindGameObjectsWithTag skips them.
            if (this.noitems != 1)
            {
                foreach (GameObject carrot in GameObject.FindGameObjectsWithTag("carrot"))
                {
                    Debug.Log("ccc" + carrot.gameObject);
                    iTween.Resume(carrot);
                    carrot.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
        else
        {
            MainMenu.playsound();
            MainMenu.taskCompleteParticle();
            this.finalscenepar();
            Debug.Log("end");
            GameObject.Find("homebtn").AddComponent<Rigidbody>();
            // Freezing rotation and X leaves each button free to move only along Y and Z under
            // physics.
            GameObject.Find("homebtn").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
            GameObject.Find("ratebtn").AddComponent<Rigidbody>();
            GameObject.Find("ratebtn").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
            GameObject.Find("retrybtn").AddComponent<Rigidbody>();
            GameObject.Find("retrybtn").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
            GameObject.Find("abox").GetComponent<BoxCollider>().enabled = true;
            // The buttons get their effect components and become clickable only after this
            // five-second delay.
            base.Invoke("onFinaButton", 5f);
        }
    }

    public void carrotInsideMouth(GameObject carrot)
    {
        // Untagging keeps this carrot out of the re-enable loop in dragOnForChocolates.
        carrot.tag = "Untagged";
        iTween.RotateTo(carrot, iTween.Hash("z", -500f, "speed", 100f, "easeType", iTween.EaseType.linear));
        // Shrinks the spinning carrot to zero over 2 s, then calls dragOnForChocolates to advance
        // the count.
        iTween.ScaleTo(carrot, iTween.Hash("x", 0f, "y", 0f, "time", 2f, "easetype", iTween.EaseType.linear, "oncomplete", "dragOnForChocolates", "oncompletetarget", base.gameObject));
    }

    private void onFinaButton()
    {
		TsAdsManager.ShowChartboost();
        GameObject.Find("homebtn").AddComponent<FBE>();
        GameObject.Find("ratebtn").AddComponent<ButtonEffect>();
        GameObject.Find("retrybtn").AddComponent<FBE>();
        GameObject.Find("homebtn").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("ratebtn").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("retrybtn").GetComponent<tk2dButton>().enabled = true;
    }

    private void aboveBoxOn()
    {
        GameObject.Find("bbox").GetComponent<BoxCollider>().enabled = false;
        GameObject.Find("abox").GetComponent<BoxCollider>().enabled = true;
    }

    private void tap_OnHome()
    {
        Debug.Log("tap_OnHome");
        // Loads the scene at build index 0; tap_OnRetry loads index 1.
        UnityEngine.Application.LoadLevel(0);
    }

    private void tap_OnRate()
    {
        Debug.Log("tap_OnRate");
		TsAdsManager.RateUs();
    }

    private void tap_OnRetry()
    {
        Debug.Log("tap_OnRetry");
        UnityEngine.Application.LoadLevel(1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
