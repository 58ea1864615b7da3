/*
 * Shows the daily bonus panel and pays the bonus out. On start it highlights the current day from
 * the stored day count and shows that day's reward. Each frame it shows a countdown to the coming
 * midnight while the bonus is available and unclaimed, and blanks the text otherwise. Claiming
 * adds the day's coins to the stored total, marks the bonus claimed and asks the menu handler to
 * close the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusUIHandler : MonoBehaviour
{
    public Image[] _TodayButton;
    public Text _ClaimBonusTimer;

    private DateTime _today;
    private DateTime _NextClaimDay;
    // Start is called before the first frame update
    void Start()
    {
        _today = DateTime.Today;
        // DateTime.Today is midnight, so this is the coming midnight, where the countdown ends.
        _NextClaimDay = DateTime.Today.AddHours(24f);
        setDataBasedOnSelected();
    }

    // Update is called once per frame
    void Update()
    {
        if (_ClaimBonusTimer)
        {
            if (DailyBonusScript.isDailyBonusAvaliable && DailyBonusScript.i_DailyBonusClaimedState == 0)
            {
                System.TimeSpan tempTime = _NextClaimDay - System.DateTime.Now;
                // Only hours, minutes and seconds are shown, because the gap to the coming
                // midnight stays under 24 hours.
                _ClaimBonusTimer.text = "Bonus Ends in\n" + tempTime.Hours.ToString("00") + ":" + tempTime.Minutes.ToString("00") + ":" + tempTime.Seconds.ToString("00");
            }
            else
            {
                _ClaimBonusTimer.text = string.Empty;
            }
        }
    }

    public void setDataBasedOnSelected()
    {
        int iCount = PlayerPrefs.GetInt(DailyBonusScript._dailyBonusDaysCount);
        if (iCount > 6)
        {
            iCount = 6;
        }
        for (int i = 0; i < _TodayButton.Length; i++)
        {
            _TodayButton[i].enabled = false;
            _TodayButton[i].transform.GetChild(0).gameObject.SetActive(false);
        }
        // Turns the 1-based day count into an index: a stored count of 0 or less highlights the
        // first entry, and 9 is clamped to 6, giving index 5 and 7500 coins. The array needs one
        // more entry than the highest index reached, up to six.
        iCount -= 1;
        if (iCount < 0)
        {
            iCount = 0;
        }
        _TodayButton[iCount].enabled = true;
        _TodayButton[iCount].transform.GetChild(0).gameObject.SetActive(true);

        if (_ClaimBonusTimer)
        {
            int i_coins = 0;
            switch (iCount + 1)
            {
                case 1: i_coins += 500; break;
                case 2: i_coins += 1000; break;
                case 3: i_coins += 1500; break;
                case 4: i_coins += 3000; break;
                case 5: i_coins += 5000; break;
                case 6: i_coins += 7500; break;
            }
            _ClaimBonusTimer.text = "Congratulations! You got " + i_coins + " coins for free today.";
        }
    }

    public void OnClaimClick()
    {
        CheckDailyBonus();
    }

    void CheckDailyBonus()
    {
        int i_coins = StaticVariables.iTotalCoins;
        int iCount = PlayerPrefs.GetInt(DailyBonusScript._dailyBonusDaysCount);
        if (iCount > 6)
        {
            iCount = 6;
        }
        // Here the raw count picks the reward, not the index plus one, so a count of 0 or below
        // matches no case and adds nothing.
        switch (iCount)
        {
            case 1: i_coins += 500; break;
            case 2: i_coins += 1000; break;
            case 3: i_coins += 1500; break;
            case 4: i_coins += 3000; break;
            case 5: i_coins += 5000; break;
            case 6: i_coins += 7500; break;
        }
        StaticVariables.iTotalCoins = i_coins;
        DailyBonusScript.i_DailyBonusClaimedState = 1;
        OnCloseClick();
    }

    public void OnCloseClick()
    {
        MenuPageHandler.Instance.onButtonClick("DailyBonusClose");
    }
}
