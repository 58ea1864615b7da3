/*
 * Runs the in-game UI for one level. On Start it switches to gameplay audio, notifies the ad layer
 * and shows a one-time fading set of control hints. It turns named button clicks into panel
 * changes, scene loads or external calls. Each click is routed through the global
 * StaticVariables.mGameState, so the page that is current decides which button names do anything.
 * On failure, CheckForResumePoint offers a limited number of ad-funded continues, and
 * ExternalInterfaceHandler reports results back through OnInAppReturn. Each exit from the level
 * loads the LoadingPage scene, with the real target stored in StaticVariables.sSceneToBeLoaded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InGameUIHandler : MonoBehaviour
{
    /// <summary>
    /// Points to the enabled instance: OnEnable sets it and OnDisable clears it. Other code can
    /// reach it only while this component is active.
    /// </summary>
    public static InGameUIHandler Instance;

    /// <summary>
    /// A non-null value is what lets CheckForResumePoint offer a position-based continue. Start
    /// clears it, so each new level has none until it is assigned.
    /// </summary>
    public Transform trans_RecreationPoint;
    Transform trans_Truck;

    public Text txt_SoundsText;
    public Image Img_Sound;
    public Sprite spr_SoundsOn;
    public Sprite spr_SoundsOff;

    /// <summary>
    /// _edPt must be set through SetEndPoint before a position-based continue is offered, because
    /// the distance text reads its position.
    /// </summary>
    Transform _stPt, _edPt;

    [Header("PAGES")]
    public GameObject obj_LevelFail;
    public GameObject obj_LevelComplete;
    public GameObject obj_Pause;
    public GameObject obj_InGame;
    public GameObject obj_Resume;
    public GameObject obj_Rate;
    public GameObject obj_Share;
    public Text txt_ResumeDescrption;
    /// <summary>
    /// Records which kind of continue was offered, so that OnWatchVideoSuccess knows whether to add
    /// time or reset the truck's position.
    /// </summary>
    bool isTimerResume = false;
    public Text txt_RateDes;
    public Text txt_ShareDes;

    [Header("INSTRUCTION")]
    public GameObject obj_AccIns;
    public GameObject obj_BreakIns;
    public GameObject obj_LeftIns;
    public GameObject obj_RightIns;
    public GameObject obj_TimerIns;

    /// <summary>
    /// Guards the PlayerPrefs write in ChangeAlphaForIns so that it happens once per fade, even
    /// though several tween updates fall at or below the threshold.
    /// </summary>
    bool isInsAvaliable = false;
    /// <summary>
    /// Because it is an instance field, the count is reset whenever a new scene creates a new
    /// component.
    /// </summary>
    int iResumesLeft = 3;
    void OnEnable()
    {
        Instance = this;
        // The stored sound status is used directly as the volume, so 1 gives full volume and 0
        // mutes everything.
        AudioListener.volume = StaticVariables.iSoundStatus;
    }
    void OnDisable()
    {
        Instance = null;
    }
    // Use this for initialization
    void Start()
    {
        SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.GamePlay);

        // Both menu flags are cleared on entry, so a flag set when leaving this level only affects
        // the next menu load.
        StaticVariables.b_isShowLevelSelection = false;
        StaticVariables.b_isShowCharacterSelection = false;

        trans_RecreationPoint = null;
        trans_Truck = FindObjectOfType<TruckController>().transform;

        _stPt = GameObject.Find("StPt").transform;

        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.GamePlay, StaticVariables.iSelectedLevel);

        checkForSoundButtons();

        // The hints show until the fade in ChangeAlphaForIns writes the key, so a player who quits
        // during the fade sees them again next time.
        if (!PlayerPrefs.HasKey("INS_SHOW"))
        {
            ShowInstruction();
        }
    }

    /// <summary>
    /// The string must match a button name exactly. A name that is unknown in the current state
    /// only plays the click sound.
    /// </summary>
    public void OnButtonClick(string _btnName)
    {
        SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);

        //Button Click Handler :
        switch (StaticVariables.mGameState)
        {
            case eGAMESTATE.LevelComplete:
                if (_btnName == "Next")
                {
                    // Setting the state to None before the 0.1s Invoke means no case matches
                    // during that window, so a second tap cannot queue the action twice. Invoke
                    // finds its method by name, so renaming OnNextClick, OnRetryClick or
                    // OnMenuClick breaks these calls without a compile error.
                    StaticVariables.mGameState = eGAMESTATE.None;
                    Invoke("OnNextClick", 0.1f);
                }
                else if (_btnName == "Retry")
                {
                    StaticVariables.mGameState = eGAMESTATE.None;
                    Invoke("OnRetryClick", 0.1f);
                }
                else if (_btnName == "Back")
                {
                    StaticVariables.mGameState = eGAMESTATE.None;
                    Invoke("OnMenuClick", 0.1f);
                }
                else if (_btnName == "FreeCash")
                {
                    // Calls that only go to the external layer leave the state unchanged, so these
                    // buttons can be pressed again.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
                else if (_btnName == "2X")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RewardVideoAds, OnInAppReturn);
                }
                else if (_btnName == "Like")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBLike, null);
                }
                else if (_btnName == "WhatsApp")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.WhatsAppShare, null);
                }
                else if (_btnName == "Share")
                {
                    Debug.Log("fb sharing");
                    FacebookHandler.Instance.Share();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, null);
                }
                else if (_btnName == "RateYes")
                {
                    //Go to rate here
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate, null);
                    // After either answer on the rate or share prompt, the player goes to level
                    // selection.
                    Invoke("OnLoadNextScene", 0.1f);
                }
                else if (_btnName == "RateNo")
                {
                    Invoke("OnLoadNextScene", 0.1f);
                }
                else if (_btnName == "ShareYes")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, null);
                    Invoke("OnLoadNextScene", 0.1f);
                }
                else if (_btnName == "ShareNo")
                {
                    Invoke("OnLoadNextScene", 0.1f);
                }
                break;
            case eGAMESTATE.LevelFail:
                if (_btnName == "Retry")
                {
                    StaticVariables.mGameState = eGAMESTATE.None;
                    Invoke("OnRetryClick", 0.1f);
                }
                else if (_btnName == "Back")
                {
                    StaticVariables.mGameState = eGAMESTATE.None;
                    Invoke("OnMenuClick", 0.1f);
                }
                else if (_btnName == "FreeCash")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
                else if (_btnName == "UnlockLevels")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, OnInAppReturn);
                }
                break;

            case eGAMESTATE.RetriveLevel:
                if (_btnName == "ResumeVideo")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ResumeVideoAds, OnInAppReturn);
                }
                else if (_btnName == "ResumeCancel")
                {
                    // Cancelling the continue skips straight to the fail page and does not spend a
                    // resume.
                    StaticVariables.mGameState = eGAMESTATE.None;
                    StartCoroutine(ShowLevelFail(0.0f));
                }
                break;

            case eGAMESTATE.Pause:
                if (_btnName == "Retry")
                {
                    StaticVariables.mGameState = eGAMESTATE.None;
                    Invoke("OnRetryClick", 0.1f);
                }
                else if (_btnName == "FreeCash")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
                else if (_btnName == "Sounds")
                {
                    SoundsHandler.Instance.ChangeSoundState();
                    // The label is refreshed 0.1s later from StaticVariables.iSoundStatus, so it
                    // relies on ChangeSoundState having updated that value by then.
                    Invoke("checkForSoundButtons", 0.1f);
                }
                else if (_btnName == "Resume")
                {
                    StaticVariables.mGameState = eGAMESTATE.None;
                    StartCoroutine(ClosePausePage());
                }
                else if (_btnName == "Back")
                {
                    StaticVariables.mGameState = eGAMESTATE.None;
                    Invoke("OnMenuClick", 0.1f);
                }
                break;

            case eGAMESTATE.GamePlay:
                if (_btnName == "Pause")
                {
                    StaticVariables.mGameState = eGAMESTATE.None;
                    StartCoroutine(ShowPause(0.0f));
                }
                break;
        }
    }
    void checkForSoundButtons()
    {
        // Only the value 1 counts as on; any other value shows the off sprite and text.
        if (StaticVariables.iSoundStatus == 1)
        {
            Img_Sound.sprite = spr_SoundsOn;
            txt_SoundsText.text = "Sound On";
        }
        else
        {
            Img_Sound.sprite = spr_SoundsOff;
            txt_SoundsText.text = "Sound Off";
        }
    }

    void OnWatchVideoSuccess()
    {
        // The resume panel closes after 0.25s, while the truck is restored at once.
        StartCoroutine(CloseResumePoint(0.25f));
        if (!isTimerResume)
        {
            FindObjectOfType<TruckController>().OnVideoResetPos();
        }
        else
        {
            FindObjectOfType<TruckController>().CallForResume();
            // The 30 seconds added here match the "Get extra 30secs" text set in
            // CheckForResumePoint.
            GameTimerHandler.Instance.UpdateTime(30);
            GameTimerHandler.Instance.SetTimerUpdateValues(true);

        }

        // Restoring GamePlay makes the Pause button work again.
        StaticVariables.mGameState = eGAMESTATE.GamePlay;
    }
    public void SetEndPoint(Transform _EdPt)
    {
        _edPt = _EdPt;
    }
    /// <summary>
    /// A continue is offered if a recreation point exists or the failure came from the timer.
    /// Otherwise, or once resumes run out, the fail page opens.
    /// </summary>
    public void CheckForResumePoint(bool isTimer = false)
    {
        if (trans_RecreationPoint != null || isTimer)
        {
            // iResumesLeft starts at 3, so at most three continues are offered per scene load; once
            // spent, any further fail goes straight to the fail page.
            if (iResumesLeft > 0)
            {

                iResumesLeft--;

                isTimerResume = isTimer;

                if (isTimer)
                {
                    txt_ResumeDescrption.text = "Get extra 30secs";
                }
                else
                {
                    // The world distance is scaled by 0.01 and shown as kilometres. For example,
                    // 1234.5 units gives 12.345, which the "00.00" format prints as "12.35 KM",
                    // and 5 units prints as "00.05 KM".
                    float _val = Vector3.Distance(_edPt.position, trans_RecreationPoint.position) * 0.01f;
                    txt_ResumeDescrption.text = "" + _val.ToString("00.00") + " KM";
                }

                StartCoroutine(ShowResumePoint(0.0f));

            }
            else
            {
                StartCoroutine(ShowLevelFail(0.0f));
            }
        }
        else
        {
            StartCoroutine(ShowLevelFail(0.0f));
        }
    }
    IEnumerator ShowResumePoint(float _delayTime = 0.0f)
    {
        yield return new WaitForSeconds(_delayTime);
        obj_Resume.SetActive(true);
        // The panel's animation is given RetriveLevel, the state under which OnButtonClick handles
        // ResumeVideo and ResumeCancel.
        StartCoroutine(obj_Resume.GetComponent<LevelSelectionAnimationHandler>().EntryAnimation(eGAMESTATE.RetriveLevel, 0.0f));
    }

    IEnumerator CloseResumePoint(float _delayTime = 0.0f)
    {
        yield return new WaitForSeconds(_delayTime);
        obj_Resume.SetActive(false);
    }
    IEnumerator ShowLevelFail(float _delayTime = 0.0f)
    {
        yield return new WaitForSeconds(_delayTime);
        obj_LevelFail.SetActive(true);
        StartCoroutine(obj_LevelFail.GetComponent<LevelFailAnimationHandler>().EntryAnimation(eGAMESTATE.LevelFail, 0.0f));
    }
    public IEnumerator ShowLevelComplete(float _delayTime = 0.0f)
    {
        yield return new WaitForSeconds(_delayTime);
        // A level is unlocked only the first time the newest unlocked level is cleared, capped at
        // the total. For example, with 4 unlocked and 20 in total, clearing level 4 unlocks 5,
        // while replaying level 2 changes nothing.
        if (StaticVariables.iSelectedLevel >= StaticVariables.iUnlockedLevels)
        {
            if (StaticVariables.iUnlockedLevels < StaticVariables.iTotalLevels)
            {
                StaticVariables.iUnlockedLevels++;
            }
        }
        obj_LevelComplete.SetActive(true);
        StartCoroutine(obj_LevelComplete.GetComponent<LevelCompleteAnimationHandler>().EntryAnimation(eGAMESTATE.LevelComplete, 0.0f));
    }
    public IEnumerator ShowPause(float _delayTime = 0.0f)
    {
        // The truck is paused before the delay, so it stops at once even when a delay is given.
        FindObjectOfType<TruckController>().CallForPause();
        yield return new WaitForSeconds(_delayTime);
        obj_Pause.SetActive(true);
        StartCoroutine(obj_Pause.GetComponent<LevelSelectionAnimationHandler>().EntryAnimation(eGAMESTATE.Pause, 0.0f));
    }
    public IEnumerator ClosePausePage()
    {
        // The panel hides at once, but the truck resumes and GamePlay returns only after 0.5s.
        // During that gap the state is None, so clicks are ignored.
        obj_Pause.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<TruckController>().CallForResume();
        StaticVariables.mGameState = eGAMESTATE.GamePlay;
    }
    void OnRetryClick()
    {
        // A retry does not reload this scene. It returns to the menu with character selection
        // requested.
        StaticVariables.b_isShowCharacterSelection = true;

        StaticVariables.sSceneToBeLoaded = "MenuScene";
        SceneManager.LoadScene("LoadingPage");
    }
    void OnNextClick()
    {
        // At most one prompt is shown, and the rate prompt takes priority over the share prompt.
        // If neither is due, the next scene loads at once.
        if (ExternalInterfaceHandler.Instance.getRateShareStatus(eBUTTON_CALL_STATE.Rate, StaticVariables.iSelectedLevel))
        {
            obj_Rate.SetActive(true);
            txt_RateDes.text = "" + ExternalInterfaceHandler.Instance.getStringForPopUps(eBUTTON_CALL_STATE.Rate);
            // The prompt is animated with LevelComplete, the state under which OnButtonClick
            // handles the RateYes, RateNo, ShareYes and ShareNo buttons.
            StartCoroutine(obj_Rate.GetComponent<LevelSelectionAnimationHandler>().EntryAnimation(eGAMESTATE.LevelComplete, 0.0f));
        }
        else if (ExternalInterfaceHandler.Instance.getRateShareStatus(eBUTTON_CALL_STATE.FBShare, StaticVariables.iSelectedLevel))
        {
            obj_Share.SetActive(true);
            txt_ShareDes.text = "" + ExternalInterfaceHandler.Instance.getStringForPopUps(eBUTTON_CALL_STATE.FBShare);
            StartCoroutine(obj_Share.GetComponent<LevelSelectionAnimationHandler>().EntryAnimation(eGAMESTATE.LevelComplete, 0.0f));
        }
        else
        {
            OnLoadNextScene();
        }
    }
    void OnLoadNextScene()
    {
        StaticVariables.b_isShowLevelSelection = true;

        StaticVariables.sSceneToBeLoaded = "MenuScene";
        SceneManager.LoadScene("LoadingPage");
    }
    void OnMenuClick()
    {
        // Neither menu flag is set here, and Start cleared both, so the menu opens in its default
        // view.
        StaticVariables.sSceneToBeLoaded = "MenuScene";
        SceneManager.LoadScene("LoadingPage");
    }
    /// <summary>
    /// Receives results from ExternalInterfaceHandler for the unlock, resume-video and reward-video
    /// calls made in OnButtonClick. Any other value is ignored.
    /// </summary>
    public void OnInAppReturn(eBUTTON_CALL_STATE mSt)
    {
        if (mSt == eBUTTON_CALL_STATE.UnlockAllLevels)
        {
            // Unlocking every level also updates the fail page, through its animation handler.
            StaticVariables.iUnlockedLevels = StaticVariables.iTotalLevels;
            obj_LevelFail.GetComponent<LevelFailAnimationHandler>().OnUnlockLevelsSuccess();
            ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, All Levels unlocked successfully!!");
        }
        else if (mSt == eBUTTON_CALL_STATE.ResumeVideoAds)
        {
            OnWatchVideoSuccess();
        }
        else if (mSt == eBUTTON_CALL_STATE.RewardVideoAds)
        {
            ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, your reward is doubled successfully!");
            obj_LevelComplete.GetComponent<LevelCompleteAnimationHandler>().OnDoubleRewards();
        }
    }

    void ShowInstruction()
    {
        isInsAvaliable = true;
        obj_AccIns.SetActive(true);
        obj_BreakIns.SetActive(true);
        obj_LeftIns.SetActive(true);
        obj_RightIns.SetActive(true);
        obj_TimerIns.SetActive(true);

        // Tweens a value from 1 to 0 over 4 seconds after a 1 second delay, and passes each step
        // to ChangeAlphaForIns on this GameObject by method name.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 4f, "delay", 1f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeAlphaForIns", "onupdatetarget", gameObject));
    }
    /// <summary>
    /// Each instruction object needs a CanvasGroup. The objects stay active at alpha 0 after the
    /// fade ends.
    /// </summary>
    public void ChangeAlphaForIns(float Val)
    {
        obj_AccIns.GetComponent<CanvasGroup>().alpha = Val;
        obj_BreakIns.GetComponent<CanvasGroup>().alpha = Val;
        obj_LeftIns.GetComponent<CanvasGroup>().alpha = Val;
        obj_RightIns.GetComponent<CanvasGroup>().alpha = Val;
        obj_TimerIns.GetComponent<CanvasGroup>().alpha = Val;

        // The tween's final steps fall at or below 0.05, and that is where the "seen" flag is
        // stored so the hints are skipped on later Starts.
        if (Val <= 0.05f)
        {
            if (isInsAvaliable)
            {
                isInsAvaliable = false;
                PlayerPrefs.SetInt("INS_SHOW", 1);
            }
        }
    }
}
