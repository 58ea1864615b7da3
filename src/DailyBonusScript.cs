using System;

using UnityEngine;

public class DailyBonusScript : MonoBehaviour {
    private static string _dailyBonusDate = "CheckDailyBonus";
    public static string _dailyBonusDaysCount = "CheckDailyBonusDays";
    private static string _dailyBonusClaimed = "IsDailyBonusClaimed";
    public static bool isDailyBonusAvaliable = false;

    public static int i_DailyBonusClaimedState {
        get {
            return PlayerPrefs.GetInt(_dailyBonusClaimed, 0);
        }
        set {
            PlayerPrefs.SetInt(_dailyBonusClaimed, value);
        }
    }

    private void Awake() {

        if (!PlayerPrefs.HasKey(_dailyBonusDate)) {  //if user has no daily bonus date -> default setup
            isDailyBonusAvaliable = true;
            PlayerPrefs.SetString(_dailyBonusDate, DateTime.Today.ToString());
            PlayerPrefs.SetInt(_dailyBonusDaysCount, 1);
            i_DailyBonusClaimedState = 0;
        } else {
            DateTime dateNow = DateTime.Today;
            // The date is written and parsed with the current culture's default format, so both
            // must agree.
            DateTime oldDate = DateTime.Parse(PlayerPrefs.GetString(_dailyBonusDate));
            TimeSpan difference = dateNow - oldDate;
            int iDaysCount = PlayerPrefs.GetInt(_dailyBonusDaysCount);

            // Only a gap of exactly one day after a claimed bonus extends the streak; an unclaimed
            // day falls through to the reset branch.
            if (difference.TotalDays == 1 && i_DailyBonusClaimedState == 1) {    //if user come back next day (+1) - extend the streak
                iDaysCount++;
                isDailyBonusAvaliable = true;
                i_DailyBonusClaimedState = 0;
            } else if (difference.TotalDays <= 0) {  //user come back immedietly
                if (i_DailyBonusClaimedState == 0) {  //load saved state of bonus 
                    isDailyBonusAvaliable = true;
                } else {
                    isDailyBonusAvaliable = false;
                }
            } else {            //otherwise reset the streak to the first day
                i_DailyBonusClaimedState = 0;
                iDaysCount = 1;
                isDailyBonusAvaliable = true;
            }

            // The visit date is rewritten on every launch, so the gap is always measured from the
            // last visit.
            PlayerPrefs.SetString(_dailyBonusDate,  dateNow.ToString()); // -> update last visit date
            PlayerPrefs.SetInt(_dailyBonusDaysCount, iDaysCount);
        }
    }
}
