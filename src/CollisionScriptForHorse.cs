/*
 * Drives the horse-care cleaning tasks through trigger contacts. The object carrying this script
 * is identified by its own name (churcha, hbrush, bbrush, scollider, lbcollider, horse, wcollider)
 * and reacts only to partners with a matching name or tag. Most tasks change a dirt or bubble
 * sprite's alpha one step per contact. Once a sprite is done they hide its numbered arrow, bump
 * noOfcracks and, at the task's target count, reset the counter, strip the tool via commonDestroy
 * and hand it to HorseCare or CarriageCare. splitNumber links a touched sprite to its arrow by the
 * digits in its name. Each instance keeps its own tally.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class CollisionScriptForHorse : MonoBehaviour
{
    /// <summary>
    /// Number of finished sprites for this tool's current task; compared against 4 (or 1 for
    /// wcollider) and reset to zero when that target is reached.
    /// </summary>
    public int noOfcracks;
    /// <summary>
    /// Last digits extracted by splitNumber; kept between calls, so a name without digits reuses
    /// the previous value.
    /// </summary>
    public string input;

    private void Start()
    {
        this.noOfcracks = 0;
    }

    /// <summary>
    /// Ends a tool's interactive life: cancels its tweens, sets local scale to 1, removes its drag
    /// and FBE components and, except for hammer, its BoxCollider so it can't trigger again. For
    /// churcha and hbrush it also lowers their hint arrows' sorting order to -8.
    /// </summary>
    private void commonDestroy(GameObject o)
    {
        iTween.Stop(o.gameObject);
        o.transform.localScale = new Vector2(1f, 1f);
        // Scale was just set to 1, so this tween from 1 to 1 changes nothing visible; it runs for
        // 0.1 s and then sends its oncomplete message to this object.
        iTween.ScaleTo(o, iTween.Hash("x", 1f, "y", 1f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "stop", "oncompletetarget", base.gameObject));
        UnityEngine.Object.Destroy(o.GetComponent<CarriageCareDrag>());
        UnityEngine.Object.Destroy(o.GetComponent<FBE>());
        if (o.name != "hammer")
        {
            UnityEngine.Object.Destroy(o.GetComponent<BoxCollider>());
        }
        if (o.name == "churcha")
        {
            for (int i = 1; i <= 4; i++)
            {
                // dArrow1 through dArrow4 are looked up by name each time, so all four must exist
                // in the scene when churcha finishes.
                GameObject.Find("dArrow" + i).GetComponent<tk2dSprite>().SortingOrder = -8;
            }
        }
        if (o.name == "hbrush")
        {
            GameObject.Find("mArrow").GetComponent<tk2dSprite>().SortingOrder = -8;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // churcha on dusts: each entry lowers alpha by 0.1, so a fully opaque sprite needs about
        // ten entries to fade out and one more entry to be counted.
        if ((base.gameObject.name == "churcha") && (other.tag == "dusts"))
        {
            if (other.GetComponent<tk2dSprite>().color.a > 0f)
            {
                other.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, other.GetComponent<tk2dSprite>().color.a - 0.1f);
            }
            else
            {
                // Disabling the collider stops this sprite from being counted again.
                other.gameObject.GetComponent<BoxCollider>().enabled = false;
                // For a sprite named dust3 this gives "3"; input now holds the same digits, so the
                // Stop and the move below act on the same arrow, dArrow3.
                string sname = this.splitNumber(other.name);
                iTween.Stop(GameObject.Find("dArrow" + this.input));
                // The arrow is moved to local (10, 10) rather than destroyed.
                GameObject.Find("dArrow" + sname).transform.localPosition = new Vector2(10f, 10f);
                sname = null;
                this.noOfcracks++;
                Debug.Log("count " + this.noOfcracks);
                // Four faded dust sprites finish the task: feedback plays, the dust particles
                // stop, the counter resets and the tool is stripped and passed to
                // HorseCare.goOutside.
                if (this.noOfcracks == 4)
                {
                    MainMenu.playsound();
                    MainMenu.taskCompleteParticle();
                    GameObject.Find("dust_particles").GetComponent<ParticleSystem>().Stop();
                    this.noOfcracks = 0;
                    Debug.Log("Done Bubbles On");
                    // commonDestroy runs before goOutside, so the tool has no drag component or
                    // collider when it is handed over.
                    this.commonDestroy(base.gameObject);
                    GameObject.Find("HorseCare").GetComponent<HorseCare>().goOutside(base.gameObject);
                    
                }
                else
                {
                    MainMenu.playsound();
                    MainMenu.TaskParticle();
                    
                }
            }
        }

        // hbrush on mud is a single-sprite task: there is no counter, and the first completed fade
        // ends it.
        if ((base.gameObject.name == "hbrush") && (other.gameObject.name == "mud"))
        {
            if (other.GetComponent<tk2dSprite>().color.a > 0f)
            {
                other.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, other.GetComponent<tk2dSprite>().color.a - 0.1f);
            }
            else
            {
                MainMenu.playsound();
                MainMenu.TaskParticle();
               
                other.gameObject.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("mArrow").transform.localPosition = new Vector2(10f, 10f);
                Debug.Log("Done Bubbles On");
                this.commonDestroy(base.gameObject);
                GameObject.Find("HorseCare").GetComponent<HorseCare>().goOutside(base.gameObject);
            }
        }
        // Dropping bbrush onto the bottle: both colliders are switched off so this fires once, and
        // the bottle is stripped, placed at a fixed local position and passed to
        // HorseCare.shampDrops.
        if ((base.gameObject.name == "bbrush") && (other.name == "bottle"))
        {
            GameObject.Find("botArrow").GetComponent<tk2dSprite>().SortingOrder = -8;
            UnityEngine.Object.Destroy(base.gameObject.GetComponent<BoxCollider>());
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            this.commonDestroy(other.gameObject);
             other.gameObject.transform.localPosition = new Vector2(-2.21f,-2.077375f);
            GameObject.Find("HorseCare").GetComponent<HorseCare>().shampDrops(other.gameObject);
            
        }
        // bbrush on bubbles runs the other way: alpha rises by 0.1 per entry until it reaches 1,
        // so bubbles appear from transparent; four full bubbles end the task.
        if ((base.gameObject.name == "bbrush") && (other.tag == "bubbles"))
        {
            if (other.GetComponent<tk2dSprite>().color.a < 1f)
            {
                other.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, other.GetComponent<tk2dSprite>().color.a + 0.1f);
            }
            else
            {
                other.gameObject.GetComponent<BoxCollider>().enabled = false;
                string sname = this.splitNumber(other.name);
                iTween.Stop(GameObject.Find("bArrow" + this.input));
                GameObject.Find("bArrow" + sname).transform.localPosition = new Vector2(10f, 10f);
                sname = null;
                this.noOfcracks++;
                if (this.noOfcracks == 4)
                {
                    MainMenu.playsound();
                    MainMenu.taskCompleteParticle();
                    GameObject.Find("bubble_particles").GetComponent<ParticleSystem>().Stop();
                    this.noOfcracks = 0;
                    Debug.Log("Done Bubbles On");
                    this.commonDestroy(base.gameObject);
                    GameObject.Find("HorseCare").GetComponent<HorseCare>().goOutside(base.gameObject);
                    
                }
                else
                {
                    MainMenu.playsound();
                    MainMenu.TaskParticle();
                   
                }
            }
        }
        // scollider on bubbles fades each bubble while raising the matching splash sprite
        // (bubbles2 to splash2) by the same 0.1, so the splash appears as the bubble clears.
        if ((base.gameObject.name == "scollider") && (other.tag == "bubbles"))
        {
            if (other.GetComponent<tk2dSprite>().color.a > 0f)
            {
                other.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, other.GetComponent<tk2dSprite>().color.a - 0.1f);
                string sname = this.splitNumber(other.name);
                GameObject.Find("splash" + sname).GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("splash" + sname).GetComponent<tk2dSprite>().color.a + 0.1f);
            }
            else
            {
                // Destroying the collider rather than disabling it ends further contacts with this
                // bubble.
                UnityEngine.Object.Destroy(other.GetComponent<BoxCollider>());
                string sname = this.splitNumber(other.name);
                iTween.Stop(GameObject.Find("sArrow" + this.input));
                GameObject.Find("sArrow" + sname).transform.localPosition = new Vector2(10f, 10f);
                sname = null;
                this.noOfcracks++;
                if (this.noOfcracks == 4)
                {
                    MainMenu.playsound();
                    MainMenu.taskCompleteParticle();
                    GameObject.Find("hshower").GetComponent<AudioSource>().Stop();
                    Debug.Log("Done Remove Bubbles ");
                    this.noOfcracks = 0;
                    // The tool is this collider's parent, so the parent is stripped and sent out,
                    // not this child object.
                    this.commonDestroy(base.gameObject.transform.parent.transform.gameObject);
                    GameObject.Find("HorseCare").GetComponent<HorseCare>().goOutside(base.gameObject.transform.parent.transform.gameObject);
                    
                }
                else
                {
                    MainMenu.playsound();
                    MainMenu.TaskParticle();
                   
                }
            }
        }

        // lbcollider on dusts also shrinks the matching shoof sprite to zero scale when a dust
        // sprite is done.
        if ((base.gameObject.name == "lbcollider") && (other.tag == "dusts"))
        {
            if (other.GetComponent<tk2dSprite>().color.a > 0f)
            {
                other.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, other.GetComponent<tk2dSprite>().color.a - 0.1f);
            }
            else
            {
                UnityEngine.Object.Destroy(other.GetComponent<BoxCollider>());
                string sname = this.splitNumber(other.name);
                iTween.Stop(GameObject.Find("lArrow" + this.input));
                GameObject.Find("lArrow" + sname).transform.localPosition = new Vector2(10f, 10f);
                GameObject.Find("shoof" + sname).transform.localScale = new Vector3(0f, 0f, 0f);
                sname = null;
                this.noOfcracks++;
                // Partial-progress feedback plays on counts 1 to 3; count 4 uses the completion
                // feedback below instead.
                if (this.noOfcracks != 4)
                {
                    MainMenu.playsound();
                    MainMenu.TaskParticle();
                   
                }
                // After the second dust sprite, the bleg object is sent out through goOutside
                // while the task continues.
                if (this.noOfcracks == 2)
                {
                    
                    GameObject.Find("HorseCare").GetComponent<HorseCare>().goOutside(GameObject.Find("bleg"));
                }
                if (this.noOfcracks == 4)
                {
                    MainMenu.playsound();
                    MainMenu.taskCompleteParticle();
                    Debug.Log("Done Remove Bubbles ");
                    this.noOfcracks = 0;
                    this.commonDestroy(base.gameObject.transform.parent.transform.gameObject);
                    GameObject.Find("HorseCare").GetComponent<HorseCare>().goOutside(base.gameObject.transform.parent.transform.gameObject);
                   
                }
            }
        }

        // horse with a carrot: the carrot is disabled, stripped, placed at the mouth, turned to
        // -89.18 degrees after 0.1 s, the horse animation plays and Final.carrotInsideMouth takes
        // over.
        if ((base.gameObject.name == "horse") && (other.tag == "carrot"))
        {
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            GameObject.Find("fArrow").GetComponent<tk2dSprite>().SortingOrder = -8;
            this.commonDestroy(other.gameObject);
            other.gameObject.transform.localPosition = new Vector2(-1.15f, 1.33f);
            iTween.RotateTo(other.gameObject, iTween.Hash("z", -89.18f, "time", 0.01f, "delay", 0.1f, "easetype", iTween.EaseType.linear));
            GameObject.Find("horse").GetComponent<tk2dSpriteAnimator>().Play();
            GameObject.Find("Final").GetComponent<Final>().carrotInsideMouth(other.gameObject);
            
        }
    }

    /// <summary>
    /// OnTriggerStay runs every physics step while overlapping, so wcollider fades a crack by 0.01
    /// per step, about a hundred steps for an opaque one.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if ((base.gameObject.name == "wcollider") && (other.tag == "cracks"))
        {
            if (other.GetComponent<tk2dSprite>().color.a > 0f)
            {
                other.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, other.GetComponent<tk2dSprite>().color.a - 0.01f);
            }
            else
            {
                UnityEngine.Object.Destroy(other.GetComponent<BoxCollider>());
                string sname = this.splitNumber(other.name);
                iTween.Stop(GameObject.Find("wArrow" + this.input));
                GameObject.Find("wArrow" + sname).transform.localPosition = new Vector2(10f, 10f);
                GameObject.Find("shoof" + sname).transform.localScale = new Vector3(0f, 0f, 0f);
                sname = null;
                this.noOfcracks++;
                // One finished crack completes this task; it stops the Flare particles and sends
                // the parent tool to CarriageCare.goOutside rather than HorseCare.
                if (this.noOfcracks == 1)
                {
                    Debug.Log("Done Remove Splash on ");
                    this.commonDestroy(base.gameObject.transform.parent.transform.gameObject);
                    GameObject.Find("Flare").GetComponent<ParticleSystem>().Stop();
                    GameObject.Find("CarriageCare").GetComponent<CarriageCare>().goOutside(base.gameObject.transform.parent.transform.gameObject);
                    
                }
            }
        }
    }
    /// <summary>
    /// Splits the name on runs of non-digits and keeps the last piece that parses as an int,
    /// storing it in input. "dust3" splits into "" and "3", giving "3"; "a12b4" gives "4"; "x07"
    /// gives "7", since parsing drops leading zeros. A name with no digits leaves input unchanged
    /// and returns it.
    /// </summary>
    public string splitNumber(string objectname)
    {
        var splits = Regex.Split(objectname, @"\D+");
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
    void Update()
    {
        
    }
}
