using UnityEngine;

public class TimeHandler : MonoBehaviour
{
	/// <summary>
	/// Default starts at 50 seconds; the minutes and milliseconds fields are kept alongside.
	/// </summary>
	public float  f_Seconds = 50;
	public float f_Munites = 0;
	public float f_Miliseconds = 0;



	public TimeHandler () {}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}




}
