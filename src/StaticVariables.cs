/*
 * Holds game-wide state shared across scenes. Plain static fields reset each time the app starts,
 * while the properties read and write PlayerPrefs on every access, so their values persist between
 * runs. The getters supply defaults when a key is absent, such as 100 coins, one unlocked level
 * and sound status 1.
 */
using UnityEngine;

public static class StaticVariables
{
    public static string sSceneToBeLoaded = "MenuScene";

    public static eGAMESTATE mGameState = eGAMESTATE.GamePlay;
    public static int iSelectedLevel = 1;

    public static bool b_isShowLevelSelection;
    public static bool b_isShowCharacterSelection;
    public static bool b_isShowTutorial;
    
    public static int iUnlockedLevels
    {
        get { return PlayerPrefs.GetInt(strUnlockedLevels, 1); }
        set { PlayerPrefs.SetInt(strUnlockedLevels, value); }
    }

    public static int iTotalLevels = 15;

    public static string strVehiclesUnlocked = "UOTT_VehiclesUnlocked";
    private static string strSelectedVehicleRef = "11111";
    private static string strUnlockedLevels = "UOTT_UnlockedLevels";
    private static string strSelectedVehicle = "UOTT_SelectedVehicles";
    private static string strCoinCount = "UOTT_CoinCount";
    static string str_SoundStatus = "UOTT_Sound";

    public static int iSelectedVehicle
    {
        get { return PlayerPrefs.GetInt(strSelectedVehicle, 1); }
        set { PlayerPrefs.SetInt(strSelectedVehicle, value); }
    }

    public static string strUnlockedVehicles
    {
        get { return PlayerPrefs.GetString(strVehiclesUnlocked, "10000"); }
        set { PlayerPrefs.SetString(strVehiclesUnlocked, value); }
    }

    /// <summary>
    /// Each get reads PlayerPrefs afresh, so adding coins means reading this, summing and assigning
    /// back. The set does not call PlayerPrefs.Save.
    /// </summary>
    public static int iTotalCoins
    {
        get { return PlayerPrefs.GetInt(strCoinCount, 100); }
        set { PlayerPrefs.SetInt(strCoinCount, value); }
    }

    public static int iSoundStatus
    {
        get { return PlayerPrefs.GetInt(str_SoundStatus, 1); }
        set { PlayerPrefs.SetInt(str_SoundStatus, value); }
    }
    /// <summary>
    /// These amounts are plain fields, so changing them lasts only for the current run.
    /// </summary>
    public static int iCoin_Free = 500;
    public static int iCoin_ShopVideo = 1000;
    public static int iCoin_Shop1 = 5000;
    public static int iCoin_Shop2 = 12500;
    public static int iCoin_Shop3 = 35000;
    public static int iCoin_Shop4 = 65000;
    public static int iCoin_Shop5 = 110500;
}
