/*
 * Holds game-wide progress flags, selections and positions in a single object that is created on
 * first use and shared by every script through Instance. It is a plain class rather than a
 * component, so its values stay in the static field across scene loads.
 */
using UnityEngine;

public class GameManager
{
    private static GameManager instance;

    public bool b_FirstTimeGame;
    public bool b_IsFirstTime;
    public bool b_ratingDialogShown;

    // Dirt
    public bool b_OneDirtDone;
    public bool b_TwoDirtDone;
    public bool b_ThreeDirtDone;
    public bool b_FourDirtDone;
    public bool b_FiveDirtDone;
    public bool b_SixDirtDone;
    public bool b_DirstCompleted;

    // Tyre
    public bool b_SecondTyreDone;
    public bool b_ThirdTyreDone;
    public bool b_FirstTyreDone;
    public bool b_AllTyreDone;

    // Soap
    public bool b_SoapFirstPos;
    public bool b_SoapCompleted;
    public bool b_SoapUpdateStopper;

    // Water
    public bool b_WaterShowerDone;
    public bool b_WaterShowerFirst;
    public bool b_WaterCompleted;

    // towel
    public bool b_TowelDone;
    public bool b_TowelCompleted;

    // shiner
    public bool b_ShinerDone;
    public bool b_ShinerCompleted;
   
   //Crack
    public bool b_CrackFirstDone;
    public bool b_CrackSecondDone;
    public bool b_AllCrackDone;

    public bool b_ExitDialogEnable;
    public bool b_BtnEnabled;

    /// <summary>
    /// Truck number, truck colour, car, colour and tyre start at the given values; every other int
    /// and float starts at zero.
    /// </summary>
    public int i_TruckNo = 1;
    public int i_TruckColorNo = 3;
    public int i_SelectedSticker;
    public int i_SelectedAddon;
    public int i_SelectedLight;
    public int i_SelectedSmiley;
    public int i_SelectedBg;
    public int i_SelectedCar = 1;
    public int i_SelectedColor = 1;
    public int i_SelectedTyre = 1;
    public float f_StickerX;
    public float f_StickerY;
    public float f_SmileyX;
    public float f_SmileyY;
    public float f_AddonX;
    public float f_AddonY;

    public float f_SoapDummyValue;
    public float f_ShowerDummyValue;

    public string s_DialogObjectName = string.Empty;

    public bool isCarrotEnabled;

    public GameObject HandObject;

    public Vector3 v_LastPosition = Vector3.zero;
    public Vector3 v_CurrentPosition = Vector3.zero;
    public bool towel;
    /// <summary>
    /// Current slot, 1 to 4, which CollisionScript matches against object names and uses to pick
    /// positions; the default 0 matches none.
    /// </summary>
    public int toolCount;
    public bool smokeCheck;
    /// <summary>
    /// 1 selects one position layout in CollisionScript; any other value, including the default 0,
    /// selects the other.
    /// </summary>
    public int selectionCheck;
    /// <summary>
    /// Private, so the only instance is the one that Instance creates.
    /// </summary>
    private GameManager()
    {
    }

    public static GameManager Instance {
        get {
            if (instance == null) {
                instance = new GameManager ();
            }    
            return instance;
        }
    }
}
