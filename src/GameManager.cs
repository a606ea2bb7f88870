/*
 * Holds game-wide progress flags and selection values in one lazily created instance kept in a
 * static field, so the instance lasts across scene loads for the whole run. It is a plain class,
 * not a component, so no scene object owns it. Every caller of Instance reads and writes the same
 * fields.
 */
using UnityEngine;

public class GameManager 
{
	//variables
	private static GameManager instance;

	public int i_TruckNo = 1, i_TruckColorNo = 3, i_SelectedCar = 1, i_SelectedColor = 1, i_SelectedTyre = 1; //TYRE CONTROLLER

	public Vector3 v_LastPosition = Vector3.zero, v_CurrentPosition = Vector3.zero;//for TELESCOPIC ladder

	public bool b_FirstTimeGame, b_IsFirstTime, b_ratingDialogShown, //ToolSelection Controller
				b_OneDirtDone, b_TwoDirtDone, b_ThreeDirtDone, b_FourDirtDone, b_FiveDirtDone, b_SixDirtDone,//for DirtCleaner
				b_DirstCompleted,b_SecondTyreDone, b_ThirdTyreDone, b_FirstTyreDone, b_AllTyreDone, //TYRE CONTROLLER
				b_SoapFirstPos, b_SoapCompleted, b_SoapUpdateStopper, b_WaterShowerDone, b_WaterShowerFirst, b_WaterCompleted, b_TowelDone, b_TowelCompleted,b_ShinerDone,b_ShinerCompleted, //CleanerController
				b_CrackFirstDone, b_CrackSecondDone, b_AllCrackDone;//RepairController

	public int i_SelectedSticker, i_SelectedAddon, i_SelectedLight, i_SelectedSmiley, i_SelectedBg;
	public float f_StickerX, f_StickerY, f_SmileyX, f_SmileyY, f_AddonX, f_AddonY, f_SoapDummyValue, f_ShowerDummyValue;
	public bool b_ExitDialogEnable, b_BtnEnabled;
	public bool isCarrotEnabled;
	public string s_DialogObjectName = string.Empty;
	public GameObject HandObject;

	//constructor
	GameManager () {}
	
	/// <summary>
	/// The first access creates the instance, and later accesses return that same instance.
	/// </summary>
	public static GameManager Instance {
		get
		{
			if(instance == null)
			{
				instance = new GameManager ();
			}
			
			return instance;
		}
	}
}
