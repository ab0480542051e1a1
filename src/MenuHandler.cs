/*
 * Drives the game's main menu: buttons call its public methods to choose a mode (against the
 * computer or local players), a player count, a color and player names, and each choice is written
 * to PlayerPrefs before the MAIN scene is loaded. Start resets the selection to red with two
 * players, restores the music and sound state from PlayerPrefs and hides every sub-panel. Back, or
 * the Android back key through Escape, closes those panels again. Panels pop in through a scale
 * clip built in code, and the settings buttons slide with LeanTween, where closing waits 0.3
 * seconds so the slide can finish before the panel hides.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuHandler : MonoBehaviour
{
    public GameObject panelMain;
    /// <summary>
    /// Escape treats the menu as "inside a sub-panel" while any of these panels, or either update
    /// dialog, is active, and then calls Back instead of opening the quit panel.
    /// </summary>
    public GameObject panelSelectionParent;
    public GameObject panelPlayer2Selection, panelPlayer3Selection;
    public GameObject panelPlayerColorSelection;
    public GameObject panelSetting;
    
  

    public GameObject updateDialogPanel;


    //setting
    public Image musicImage;
    /// <summary>
    /// Mirror the music and sound state. InitializeMusicAndSound, Music and Sound swap them between
    /// the on and off sprites below, in step with the 0 or 1 stored under "music" and "sound".
    /// </summary>
    public Image soundImage;

    public Sprite soundOffSprite;
    public Sprite soundOnSprite;
    public Sprite musicOffSprite;
    public Sprite musicOnSprite;

    //Animation elements
    [Header("Animated Elements")]
    public GameObject colorSelectionPanel;
    /// <summary>
    /// WithComputer pops this in, and Next pops in colorSelectionPanel. Both must carry an
    /// Animation component, because AnimationPopUpPanel plays its clip through that component.
    /// </summary>
    public GameObject player2Selection;

    //Exit
    [Header("Escape")]
    public GameObject escapePanel;
    public GameObject escapeChildPanel;

    [Header("Score Effect")]
    //score images
    public RectTransform startRectTransform;
    public RectTransform stopRectTransform;
    public RectTransform parentRect;
    public Image imagePrefab;

    [Header("Setting Buttons Anim")]
    public Button musicButton;
    public Button soundButton;
    /// <summary>
    /// Slide targets for the settings buttons: opening moves music and sound to their own stop
    /// rects, and closing returns both to baseRectPosition, using each rect's localPosition.
    /// </summary>
    public RectTransform musicStopRect;
    public RectTransform soundStopRect;
    public RectTransform baseRectPosition;

    [Header("Firebase")]
    public Text text_updateNote;
    public GameObject panelUpdateDialog;
    public Button closeButton;
    public Button updateButton;

    [Header("Player name selection")]
    public GameObject panel2p;
    public GameObject panel3p;
    public GameObject panel4p;

    /// <summary>
    /// TwoP, ThreeP and FourP keep exactly one of these outlines enabled and exactly one of
    /// panel2p, panel3p or panel4p active, matching NoOfPlayers.
    /// </summary>
    public Button button2p;
    public Button button3p;
    public Button button4p;

    /// <summary>
    /// LocalMPlayerNext reads only the set whose prefix matches the stored NoOfPlayers, for example
    /// input3_1 to input3_3 when it is 3.
    /// </summary>
    public InputField input2_1, input2_2, input3_1, input3_2, input3_3, input4_1, input4_2, input4_3, input4_4;

    // Share
    private string shareHeader = "LUDO Game";
    /// <summary>
    /// ShareGame joins shareHeader with playLink to build the share text, and RateGame opens
    /// playLink; both do this only on Android.
    /// </summary>
    private string playLink ="https://play.google.com/store/apps/details?id=com.example.boardgame";

    private string appLink = "https://itunes.apple.com/us/app/example-board-game/id0000000000?ls=1&mt=8";

    private void Awake()
    {
    }

    void Start()
    {
        // Runs on every menu load, so color and player count always start at red and 2, whatever
        // was picked before.
        InitializeSelection();
        InitializeMusicAndSound();

        // panel2p stays visible while the 3 and 4 player panels hide, so the two-player name entry
        // shows first, matching the default count.
        panelSelectionParent.SetActive(false);
        panelPlayer2Selection.SetActive(false);
        panelPlayer3Selection.SetActive(false);
        panelPlayerColorSelection.SetActive(false);
        panel3p.SetActive(false);
        panel4p.SetActive(false);
        panelSetting.SetActive(false);
        escapePanel.SetActive(false);
        // Only button2p's outline is left untouched, so it is the one that looks selected, in line
        // with NoOfPlayers being 2.
        button3p.GetComponent<Outline>().enabled = false;
        button4p.GetComponent<Outline>().enabled = false;
    }

    void Update()
    {
        // On Android the back button reports as KeyCode.Escape, which makes it reach Escape.
        if (Input.GetKeyDown(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
            Escape();
        }
    }

    public void ShowRewardAd()
    {
        AdmobManager.instance.ShowRewardVideo();
    }

    /// <summary>
    ///  Call escape
    /// </summary>
    public void Escape()
    {
        // If the quit panel is already open, a second back press does nothing here; No closes it.
        if (escapePanel.activeSelf == false)
        {
            // The quit prompt appears only on the top-level menu. With any sub-panel or dialog
            // open, the press is handled as Back.
            if (!panelSelectionParent.activeSelf && !panelPlayer2Selection.activeSelf && !panelPlayer3Selection.activeSelf && !panelPlayerColorSelection.activeSelf && !panelSetting.activeSelf && !panelSetting.activeSelf && !updateDialogPanel.activeSelf && !panelUpdateDialog.activeSelf)
            {
                escapePanel.SetActive(true);
                SoundsManager.instance.PlayUIButtonClickSound();
                AdmobManager.instance.ShowInterstitial();
            }
            else
            {
                Back();
            }
        }
    }

    public void InitializeSelection()
    {
        PlayerPrefs.SetString("PlayerColor", "R");
        PlayerPrefs.SetInt("NoOfPlayers", 2);
    }

    public void WithComputer()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        // GameType is 1 for play against the computer and 2 for local multiplayer.
        PlayerPrefs.SetInt("GameType", 1);
        panelSelectionParent.SetActive(true);
        panelPlayer2Selection.SetActive(true);
        AnimationPopUpPanel(player2Selection);
    }

    public void LocalMultiplayer()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        PlayerPrefs.SetInt("GameType", 2);
        panelSelectionParent.SetActive(true);
        panelPlayer3Selection.SetActive(true);
    }

    public void TwoPlayer(bool value)
    {
        // A Toggle in a group also fires with false for the toggle being switched off, so the
        // check makes only the newly selected toggle write NoOfPlayers.
        if (value)
        {
            SoundsManager.instance.PlayToggleClickSound();
            PlayerPrefs.SetInt("NoOfPlayers", 2);

        }
    }

    public void ThreePlayer(bool value)
    {
        if (value)
        {
            SoundsManager.instance.PlayToggleClickSound();
            PlayerPrefs.SetInt("NoOfPlayers", 3);
        }
    }

    public void FourPlayer(bool value)
    {
        if (value)
        {
            SoundsManager.instance.PlayToggleClickSound();
            PlayerPrefs.SetInt("NoOfPlayers", 4);
        }
    }

    public void TwoP()
    {
        SoundsManager.instance.PlayToggleClickSound();
        PlayerPrefs.SetInt("NoOfPlayers", 2);
        button3p.GetComponent<Outline>().enabled = false;
        button4p.GetComponent<Outline>().enabled = false;
        button2p.GetComponent<Outline>().enabled = true;

        panel2p.SetActive(true);
        panel3p.SetActive(false);
        panel4p.SetActive(false);
    }

    public void ThreeP()
    {
        SoundsManager.instance.PlayToggleClickSound();
        PlayerPrefs.SetInt("NoOfPlayers", 3);
        button2p.GetComponent<Outline>().enabled = false;
        button4p.GetComponent<Outline>().enabled = false;
        button3p.GetComponent<Outline>().enabled = true;

        panel2p.SetActive(false);
        panel3p.SetActive(true);
        panel4p.SetActive(false);
    }

    public void FourP()
    {
        SoundsManager.instance.PlayToggleClickSound();
        PlayerPrefs.SetInt("NoOfPlayers", 4);
        button2p.GetComponent<Outline>().enabled = false;
        button3p.GetComponent<Outline>().enabled = false;
        button4p.GetComponent<Outline>().enabled = true;

        panel2p.SetActive(false);
        panel3p.SetActive(false);
        panel4p.SetActive(true);
    }


    //Local
    public void LocalMPlayerNext()
    {
        PlayerPrefs.SetString("PlayerColor", "R");

        // Names are copied from the input set that matches the chosen count; any count other than
        // 2, 3 or 4 writes no names but still loads the scene.
        if (PlayerPrefs.GetInt("NoOfPlayers") == 2)
        {
            PlayerPrefs.SetString("player1name", input2_1.text);
            PlayerPrefs.SetString("player2name", input2_2.text);
        }
        else if (PlayerPrefs.GetInt("NoOfPlayers") == 3)
        {
            PlayerPrefs.SetString("player1name", input3_1.text);
            PlayerPrefs.SetString("player2name", input3_2.text);
            PlayerPrefs.SetString("player3name", input3_3.text);
        }
        else if (PlayerPrefs.GetInt("NoOfPlayers") == 4)
        {
            PlayerPrefs.SetString("player1name", input4_1.text);
            PlayerPrefs.SetString("player2name", input4_2.text);
            PlayerPrefs.SetString("player3name", input4_3.text);
            PlayerPrefs.SetString("player4name", input4_4.text);
        }

        // Color is forced to "R" above, because local games skip the color panel.
        SceneManager.LoadScene("MAIN");
    }

    public void _SelectRedPlayer(bool value)
    {
        if (value)
        {
            SoundsManager.instance.PlayToggleClickSound();
            // Colors are stored as one-letter codes: R, Y, G and B from these four handlers.
            PlayerPrefs.SetString("PlayerColor", "R");
        }
    }

    public void _SelectYellowPlayer(bool value)
    {
        if (value)
        {
            SoundsManager.instance.PlayToggleClickSound();
            PlayerPrefs.SetString("PlayerColor", "Y");
        }
    }

    public void _SelectGreenPlayer(bool value)
    {
        if (value)
        {
            SoundsManager.instance.PlayToggleClickSound();
            PlayerPrefs.SetString("PlayerColor", "G");
        }
    }

    public void _SelectBluePlayer(bool value)
    {
        if (value)
        {
            SoundsManager.instance.PlayToggleClickSound();
            PlayerPrefs.SetString("PlayerColor", "B");
        }
    }

    public void PlayGame()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        StartGame();
    }

    public void StartGame()
    {
        // All four names are written whatever NoOfPlayers is: the player is "You" and the others
        // are numbered computers.
        PlayerPrefs.SetString("player1name", "You");
        PlayerPrefs.SetString("player2name", "Computer1");
        PlayerPrefs.SetString("player3name", "Computer2");
        PlayerPrefs.SetString("player4name", "Computer3");

        SceneManager.LoadScene("MAIN");
    }

    public void Back()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        // Every selection panel is hidden at once, so Back always returns to the top menu in one
        // step.
        panelSelectionParent.SetActive(false);
        panelPlayer2Selection.SetActive(false);
        panelPlayer3Selection.SetActive(false);
        panelPlayerColorSelection.SetActive(false);
        
        // The settings panel stays active through the 0.3 second button slide and is hidden only
        // when CloseSettingPanelNow runs afterwards.
        if (panelSetting.activeSelf)
        {
            SettingButtonCloseAnim();
            Invoke("CloseSettingPanelNow", 0.3f);
        }
    }

    public void Next()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        panelPlayer2Selection.SetActive(false);
        panelPlayer3Selection.SetActive(false);
        // Passing from the count panel to the color panel leaves panelSelectionParent active, so
        // Back still applies.
        panelPlayerColorSelection.SetActive(true);
        AnimationPopUpPanel(colorSelectionPanel);
    }

    public void OpenSettingPanel()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        panelSetting.SetActive(true);
        SettingButtonOpenAnim();// Setting icon Animation
    }

    public void CloseSettingPanel()
    {
        SettingButtonCloseAnim();//Setting icon Animation
        SoundsManager.instance.PlayUIButtonClickSound();
        // The delay matches the 0.3 second tween in SettingButtonCloseAnim; a shorter one would
        // hide the panel while the buttons are still moving.
        Invoke("CloseSettingPanelNow", 0.3f);
    }
    /// <summary>
    /// Called by name through Invoke, so renaming it breaks CloseSettingPanel and Back.
    /// </summary>
    public void CloseSettingPanelNow()
    {
        panelSetting.SetActive(false);
    }

    public void RateGame()
    {
        Debug.Log("Rate Game");
        SoundsManager.instance.PlayUIButtonClickSound();

        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(playLink);
        }
    }

    public void ShareGame()
    {
        Debug.Log("Share Game");
        SoundsManager.instance.PlayUIButtonClickSound();

        if (Application.platform == RuntimePlatform.Android)
        {
            ShareBunch.GetInstance().ShareText(shareHeader + " Download for Android - " + playLink);
        }
    }

    public void Like()
    {
        Debug.Log("facebook Like Game");
        SoundsManager.instance.PlayUIButtonClickSound();

        Application.OpenURL("https://www.facebook.com/exampleboardgamepage/");
    }

    public void InitializeMusicAndSound()
    {
        // On first launch the key is absent, so music defaults to on and 1 is saved; afterwards
        // the stored 0 or 1 decides.
        if (!PlayerPrefs.HasKey("music"))
        {
            musicImage.sprite = musicOnSprite;
            PlayerPrefs.SetInt("music", 1);
            SoundsManager.instance.MusicOn();
        }
        else if (PlayerPrefs.GetInt("music") == 0)
        {
            musicImage.sprite = musicOffSprite;
            PlayerPrefs.SetInt("music", 0);
            SoundsManager.instance.MusicOff();
        }
        else if (PlayerPrefs.GetInt("music") == 1)
        {
            musicImage.sprite = musicOnSprite;
            PlayerPrefs.SetInt("music", 1);
            SoundsManager.instance.MusicOn();
        }

        if (!PlayerPrefs.HasKey("sound"))
        {
            soundImage.sprite = soundOnSprite;
            PlayerPrefs.SetInt("sound", 1);
            SoundsManager.instance.SoundOn();
        }
        else if (PlayerPrefs.GetInt("sound") == 0)
        {
            soundImage.sprite = soundOffSprite;
            PlayerPrefs.SetInt("sound", 0);
            SoundsManager.instance.SoundOff();
        }
        else if (PlayerPrefs.GetInt("sound") == 1)
        {
            soundImage.sprite = soundOnSprite;
            PlayerPrefs.SetInt("sound", 1);
            SoundsManager.instance.SoundOn();
        }
    }

    public void Music()
    {
        Debug.Log("Music");
        SoundsManager.instance.PlayUIButtonClickSound();
        // Flips the stored 0 or 1 and keeps sprite and SoundsManager in step; any other stored
        // value matches no branch and nothing changes.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            musicImage.sprite = musicOffSprite;
            PlayerPrefs.SetInt("music", 0);
            SoundsManager.instance.MusicOff();
        }
        else if (PlayerPrefs.GetInt("music") == 0)
        {
            musicImage.sprite = musicOnSprite;
            PlayerPrefs.SetInt("music", 1);
            SoundsManager.instance.MusicOn();
        }
    }

    public void Sound()
    {
        Debug.Log("Sound");
        SoundsManager.instance.PlayUIButtonClickSound();
        // Same flip as Music, applied to the "sound" key and sound effects.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            soundImage.sprite = soundOffSprite;
            PlayerPrefs.SetInt("sound", 0);
            SoundsManager.instance.SoundOff();
        }
        else if (PlayerPrefs.GetInt("sound") == 0)
        {
            soundImage.sprite = soundOnSprite;
            PlayerPrefs.SetInt("sound", 1);
            SoundsManager.instance.SoundOn();
        }
    }

    //Escape
    public void Yes()
    {
        // Application.Quit has no effect when running in the Unity editor.
        Application.Quit();
    }
    public void No()
    {
        escapePanel.SetActive(false);
    }

    public void AnimationPopUpPanel(GameObject goAnim)
    {
        Animation anim = goAnim.GetComponent<Animation>();
        // Builds a legacy clip at runtime that scales x and y together: 0 at 0s, overshoot to 1.1
        // at 0.3s, dip to 0.9 at 0.4s, settle at 1.0 at 0.5s, giving a pop with one bounce.
        AnimationClip clip = new AnimationClip();
        clip.legacy = true;
        Keyframe[] keyFrames = new Keyframe[4];
        keyFrames[0] = new Keyframe(0.0f, 0.0f);
        keyFrames[1] = new Keyframe(0.3f, 1.1f);
        keyFrames[2] = new Keyframe(0.4f, 0.9f);
        keyFrames[3] = new Keyframe(0.5f, 1.0f);
        AnimationCurve curve = new AnimationCurve(keyFrames);
        // The empty path targets the Transform of the object that owns the Animation component,
        // not one of its children.
        clip.SetCurve("", typeof(Transform), "localScale.x", curve);
        clip.SetCurve("", typeof(Transform), "localScale.y", curve);
        // A new clip is created and added on every call, then played under the clip's own name.
        anim.AddClip(clip, clip.name);
        anim.Play(clip.name);
    }



    public void SettingButtonOpenAnim()
    {
        // Each button's RectTransform moves to its stop rect over 0.3 seconds with a spring ease,
        // so the two buttons fan out to separate spots.
        LeanTween.move(musicButton.GetComponent<RectTransform>(), musicStopRect.localPosition, 0.3f)
              .setEase(LeanTweenType.easeSpring);

        LeanTween.move(soundButton.GetComponent<RectTransform>(), soundStopRect.localPosition, 0.3f)
              .setEase(LeanTweenType.easeSpring);
    }
    public void SettingButtonCloseAnim()
    {

        // Both buttons return to the same base position, stacking behind one another.
        LeanTween.move(musicButton.GetComponent<RectTransform>(), baseRectPosition.localPosition, 0.3f)
              .setEase(LeanTweenType.easeSpring);

        LeanTween.move(soundButton.GetComponent<RectTransform>(), baseRectPosition.localPosition, 0.3f)
              .setEase(LeanTweenType.easeSpring);
    }

    public void UIRectScaleAnimations(RectTransform rectToAnimate)
    {
        // The 0.2 offset is added to the current scale, so a rect at scale 1 pulses toward 1.2 on
        // every axis; a loop count of -1 keeps the tween repeating until it is cancelled.
        float scaleFactor = 0.2f;
        Vector3 scaleOut = new Vector3(rectToAnimate.localScale.x + scaleFactor, rectToAnimate.localScale.y + scaleFactor, rectToAnimate.localScale.z + scaleFactor);
        LeanTween.scale(rectToAnimate, scaleOut, 0.3f).setEase(LeanTweenType.easeInOutBack).setLoopCount(-1);
        
    }
}
