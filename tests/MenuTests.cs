/*
 * Each test boots a fresh app through GameTest, which sends the console into a buffer, resets the
 * engine and boots the scenes, then puts the console back in Dispose. Its helpers press menu
 * buttons in the order a player would, then run one frame so the board scene loads before it is
 * returned. Parallel tests are turned off because the console, the engine and PlayerPrefs are
 * shared static state. MenuTests cover stored defaults, the player-count and colour toggles, local
 * names, settings, the back key, the outbound links and the menu animations.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, as a new app each test, and keeps what the device prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// The real console writer is kept so Dispose can restore it for later tests.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        // The console is redirected before Reset and Boot so that output printed while the first
        // scene starts is captured too.
        Console.SetOut(printed);
        Engine.Reset();
        Scenes.Boot();
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>
    /// The menu and board are looked up on every access, so they return null once their scene has
    /// been unloaded.
    /// </summary>
    protected static MenuHandler Menu => UnityEngine.Object.FindObjectOfType<MenuHandler>();
    protected static UIManager Board => UnityEngine.Object.FindObjectOfType<UIManager>();
    protected static SoundsManager Sounds => SoundsManager.instance;

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        string text = printed.ToString();
        // Clearing after reading makes each call return only what was printed since the previous
        // call.
        printed.GetStringBuilder().Clear();
        return text;
    }

    protected static void PressBack()
    {
        Engine.Press(KeyCode.Escape);
        // A frame must run after the press so that per-frame input handling sees the key.
        Engine.Frame();
    }

    /// <summary>Sets up a match against the computer in the menu, as a player would, and loads the board.</summary>
    protected static UIManager AgainstComputer(int players, Action<MenuHandler> pickColour = null)
    {
        MenuHandler menu = Menu;
        menu.WithComputer();
        // Any count other than 2 selects four players, so asking for 3 gives a four-player match.
        if (players == 2)
        {
            menu.TwoPlayer(true);
        }
        else
        {
            menu.FourPlayer(true);
        }
        menu.Next();
        (pickColour ?? (m => m._SelectRedPlayer(true)))(menu);
        menu.PlayGame();
        // One frame lets the board scene load and run its start-up before Board is looked up.
        Engine.Frame();
        return Board;
    }

    protected static UIManager Local(int players, params string[] names)
    {
        MenuHandler menu = Menu;
        menu.LocalMultiplayer();
        // Two players uses neither button and relies on the menu's stored default of 2.
        if (players == 3)
        {
            menu.ThreeP();
        }
        else if (players == 4)
        {
            menu.FourP();
        }
        // Names go into fields found by name for that count, e.g. the first of three goes into
        // input3_1.
        for (int i = 0; i < names.Length; i++)
        {
            ((UnityEngine.UI.InputField)typeof(MenuHandler).GetField($"input{players}_{i + 1}").GetValue(menu)).text = names[i];
        }
        menu.LocalMPlayerNext();
        Engine.Frame();
        return Board;
    }
}

public class MenuTests : GameTest
{
    [Fact]
    public void MenuStart_StoresDefaultsTurnsMusicOnAndHidesEveryOverlay()
    {
        MenuHandler menu = Menu;
        // A fresh start stores red, two players, and music and sound switched on.
        Assert.Equal("R", PlayerPrefs.GetString("PlayerColor"));
        Assert.Equal(2, PlayerPrefs.GetInt("NoOfPlayers"));
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Same(menu.musicOnSprite, menu.musicImage.sprite);
        Assert.Same(menu.soundOnSprite, menu.soundImage.sprite);
        Assert.True(Sounds.musicSource.isPlaying);
        Assert.False(Sounds.soundSource.mute);
        Assert.All(new[] { menu.panelSelectionParent, menu.panelPlayer2Selection, menu.panelPlayer3Selection,
            menu.panelPlayerColorSelection, menu.panel3p, menu.panel4p, menu.panelSetting, menu.escapePanel },
            panel => Assert.False(panel.activeSelf));
        // Only the two-player button is outlined by default.
        Assert.Equal(new[] { true, false, false }, Outlines(menu));
    }

    [Fact]
    public void MenuStart_StoredZeroTurnsMusicAndSoundOff_SoClicksGoUnheard()
    {
        // The app is reset again and the prefs are set before booting, so start-up reads the
        // stored zeros instead of the defaults.
        Engine.Reset();
        PlayerPrefs.SetInt("music", 0);
        PlayerPrefs.SetInt("sound", 0);
        Scenes.Boot();
        Assert.Same(Menu.musicOffSprite, Menu.musicImage.sprite);
        Assert.Same(Menu.soundOffSprite, Menu.soundImage.sprite);
        Assert.False(Sounds.musicSource.isPlaying);
        Printed();
        Menu.WithComputer();
        // With sound stored off, the button click sound is not printed.
        Assert.DoesNotContain("uiButtonClickClip", Printed());
    }

    [Fact]
    public void PlayAgainstComputer_StoresTheMatchPopsThePanelsAndLoadsTheBoard()
    {
        MenuHandler menu = Menu;
        AgainstComputer(4, m => m._SelectGreenPlayer(true));
        Assert.NotNull(Board);
        Assert.Null(UnityEngine.Object.FindObjectOfType<MenuHandler>());
        // GameType is 1 for a match against the computer; local matches store 2.
        Assert.Equal(1, PlayerPrefs.GetInt("GameType"));
        Assert.Equal(4, PlayerPrefs.GetInt("NoOfPlayers"));
        Assert.Equal("G", PlayerPrefs.GetString("PlayerColor"));
        Assert.Equal(new[] { "You", "Computer1", "Computer2", "Computer3" },
            Enumerable.Range(1, 4).Select(i => PlayerPrefs.GetString($"player{i}name")));
        Assert.NotNull(menu.player2Selection.GetComponent<Animation>().playing);
        Assert.NotNull(menu.colorSelectionPanel.GetComponent<Animation>().playing);
    }

    /// <summary>
    /// A toggle switched off stores nothing, so three players and red both survive.
    /// </summary>
    [Fact]
    public void PlayerCountToggles_StoreOnlyWhenSwitchedOn()
    {
        Menu.ThreePlayer(true);
        Assert.Equal(3, PlayerPrefs.GetInt("NoOfPlayers"));
        Menu.FourPlayer(false);
        Menu._SelectBluePlayer(false);
        Assert.Equal(3, PlayerPrefs.GetInt("NoOfPlayers"));
        Assert.Equal("R", PlayerPrefs.GetString("PlayerColor"));
    }

    [Fact]
    public void LocalMatch_StoresTheNamesForTheCountAndShowsThemOnTheBoard()
    {
        MenuHandler menu = Menu;
        // Blue and the two-player name are set first to show that a local match stores red anyway
        // and reads only the fields for its own count.
        menu._SelectBluePlayer(true);
        menu.input2_1.text = "Typed for two";
        UIManager board = Local(3, "Ann", "Ben", "Cy");
        Assert.Equal(new[] { false, true, false }, Outlines(menu));
        Assert.Equal(new[] { false, true, false }, new[] { menu.panel2p, menu.panel3p, menu.panel4p }.Select(p => p.activeSelf));
        Assert.Equal(2, PlayerPrefs.GetInt("GameType"));
        Assert.Equal("R", PlayerPrefs.GetString("PlayerColor"));
        Assert.Equal("Ann", PlayerPrefs.GetString("player1name"));
        Assert.Equal(new[] { "Ann", "Ben", "Cy" }, board.playerNameTexts.Take(3).Select(t => t.text));
        Assert.False(board.playerNameTexts[3].enabled);
        Assert.Equal(new[] { true, true, true, false }, board.playerIndicaters.Select(i => i.activeSelf));
    }

    [Fact]
    public void Settings_SlideTheButtonsFlipMusicAndSoundAndHideThePanelAfterClosing()
    {
        MenuHandler menu = Menu;
        menu.OpenSettingPanel();
        // The music and sound buttons slide to their stop positions within 0.32 s.
        Engine.Run(0.32f);
        Assert.Equal(menu.musicStopRect.localPosition, menu.musicButton.transform.localPosition);
        Assert.Equal(menu.soundStopRect.localPosition, menu.soundButton.transform.localPosition);

        // Music and sound change independently: music stops its source, while sound mutes its
        // source instead.
        menu.Music();
        menu.Sound();
        Assert.Same(menu.musicOffSprite, menu.musicImage.sprite);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.False(Sounds.musicSource.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.True(Sounds.soundSource.mute);
        menu.Music();
        Assert.Same(menu.musicOnSprite, menu.musicImage.sprite);
        Assert.True(Sounds.musicSource.isPlaying);

        menu.CloseSettingPanel();
        // The panel stays active for the close animation and is hidden between 0.2 s and 0.32 s
        // after closing.
        Engine.Run(0.2f);
        Assert.True(menu.panelSetting.activeSelf);
        Engine.Run(0.12f);
        Assert.False(menu.panelSetting.activeSelf);
        Assert.Equal(menu.baseRectPosition.localPosition, menu.musicButton.transform.localPosition);
    }

    [Fact]
    public void BackKey_ClosesAnOverlayThenOpensTheQuitPanel_NoClosesIt_YesQuits()
    {
        MenuHandler menu = Menu;
        menu.WithComputer();
        // The first back press closes the open overlay; only a second press opens the quit panel
        // and asks for an interstitial.
        PressBack();
        Assert.False(menu.panelSelectionParent.activeSelf);
        Assert.False(menu.escapePanel.activeSelf);
        Printed();
        PressBack();
        Assert.True(menu.escapePanel.activeSelf);
        Assert.Contains("interstitial", Printed());
        menu.No();
        Assert.False(menu.escapePanel.activeSelf);

        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        // Yes is checked through Application.quitting, which fires when the app quits.
        menu.Yes();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void BackKey_DoesNothingOffAndroid()
    {
        // Back only works on Android; on any other platform the press is ignored.
        Application.platform = RuntimePlatform.LinuxEditor;
        PressBack();
        Assert.False(Menu.escapePanel.activeSelf);
    }

    [Fact]
    public void RateShareLikeAndRewardAd_OpenTheLinksAndAskTheAdService()
    {
        MenuHandler menu = Menu;
        Printed();
        menu.RateGame();
        menu.ShareGame();
        menu.Like();
        menu.ShowRewardAd();
        string printed = Printed();
        Assert.Contains("device: opens https://play.google.com/store/apps/details?id=com.example.boardgame", printed);
        Assert.Contains("share sheet: LUDO Game Download for Android - https://play.google.com/", printed);
        Assert.Contains("device: opens https://www.facebook.com/", printed);
        Assert.Contains("reward video", printed);

        // Off Android, rate and share still play the click sound but open nothing.
        Application.platform = RuntimePlatform.LinuxEditor;
        menu.RateGame();
        menu.ShareGame();
        printed = Printed();
        Assert.Contains("uiButtonClickClip", printed);
        Assert.DoesNotContain("device: opens", printed);
        Assert.DoesNotContain("share sheet", printed);
    }

    [Fact]
    public void MenuAnimations_PopTheClipAndPulseTheRectForEver()
    {
        MenuHandler menu = Menu;
        menu.AnimationPopUpPanel(menu.colorSelectionPanel);
        AnimationClip clip = menu.colorSelectionPanel.GetComponent<Animation>().playing;
        Assert.True(clip.legacy);
        // The popup scales from 0 up to 1.1 by 0.3 s, down to 0.9 by 0.4 s, and settles at 1 by
        // 0.5 s.
        Assert.Equal(new[] { (0f, 0f), (0.3f, 1.1f), (0.4f, 0.9f), (0.5f, 1f) }, clip.curves["localScale.y"].keys.Select(k => (k.time, k.value)));

        RectTransform rect = menu.musicButton.GetComponent<RectTransform>();
        menu.UIRectScaleAnimations(rect);
        // After two seconds the pulse keeps running, and sampling 20 frames finds it swinging
        // between 1 and 1.2.
        Engine.Run(2);
        float largest = 0, smallest = 9;
        for (int frame = 0; frame < 20; frame++)
        {
            Engine.Frame();
            largest = Math.Max(largest, rect.localScale.x);
            smallest = Math.Min(smallest, rect.localScale.x);
        }
        Assert.Equal(1.2f, largest, 3);
        Assert.Equal(1f, smallest, 1);
    }

    /// <summary>
    /// The outline on each player-count button shows which count is selected, in the order 2, 3, 4.
    /// </summary>
    static bool[] Outlines(MenuHandler menu)
        => new[] { menu.button2p, menu.button3p, menu.button4p }.Select(b => b.GetComponent<UnityEngine.UI.Outline>().enabled).ToArray();
}
