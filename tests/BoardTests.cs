/*
 * Board-scene tests build a match through the menu helpers in GameTest, then move the scene engine
 * forward by frames or seconds and check board objects, captured console output and stored prefs.
 * They cover colour-based board rotation and slot order, dice frame timing, finish ranking, the
 * delayed win panel, coin payout, the back key, and the token step and pulse animations. Printed()
 * empties the capture each time it is read, so tests call it just before the step they check, and
 * output from setup cannot satisfy a later Contains.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : GameTest
{
    /// <summary>
    /// Each colour turns the board a further -90 degrees and moves a different slot to the front,
    /// e.g. blue gives -90 degrees with dice3 first.
    /// </summary>
    [Theory]
    [InlineData("B", -90, 3)]
    [InlineData("G", -180, 2)]
    [InlineData("Y", -270, 1)]
    public void BoardStart_TurnsTheBoardForTheColourAndShowsTheNames(string colour, float rotation, int firstSlot)
    {
        // The colour picker is looked up by name through reflection so InlineData can carry a
        // plain letter; any letter other than B or G falls to yellow, and true is passed as a
        // toggle switched on.
        UIManager board = AgainstComputer(4, menu => typeof(MenuHandler).GetMethod(colour switch
        {
            "B" => "_SelectBluePlayer",
            "G" => "_SelectGreenPlayer",
            _ => "_SelectYellowPlayer"
        }).Invoke(menu, new object[] { true }));
        Assert.Equal(rotation, board.gameBoardTransform.eulerAngles.z);
        Assert.Equal("dice" + firstSlot, board.dice[0].name);
        Assert.Equal("playerIndicater" + firstSlot, board.playerIndicaters[0].name);
        // The first indicator must sit on the first base position, which shows that positions
        // follow the rotated slot order and not the object names.
        Assert.Equal(board.indicatersBasePositions[0], board.playerIndicaters[0].transform.position);
        // Names stay in seat order after rotation: the human is always "You" in the first text.
        Assert.Equal(new[] { "You", "Computer1", "Computer2", "Computer3" }, board.playerNameTexts.Select(t => t.text));
        Assert.All(board.playerWonText, text => Assert.False(text.enabled));
        Assert.Contains("interstitial", Printed());
    }

    [Fact]
    public void BoardStart_TwoPlayersTakeTheTempOrderAndHideSlotsTwoAndThree()
    {
        UIManager board = AgainstComputer(2);
        // With two players the middle two slots trade places, so the second player uses the
        // objects named with 2 and slots 2 and 3 are hidden.
        Assert.Equal(new[] { "dice0", "dice2", "dice1", "dice3" }, board.dice.Select(d => d.name));
        Assert.Equal(new[] { true, true, false, false }, board.playerIndicaters.Select(i => i.activeSelf));
        Assert.Equal("playerNameText2", board.playerNameTexts[1].name);
        Assert.Equal("Computer1", board.playerNameTexts[1].text);
        Assert.False(board.playerNameTexts[2].enabled);
    }

    [Fact]
    public void Dice_HighlightsTheSlotShowsEachFrame005sApartThenTheFace()
    {
        UIManager board = AgainstComputer(4);
        Printed();
        // Slot 1 rolls a 4; the final face is diceSprite[3], so a value maps to index value minus
        // one.
        board.PlayDiceAnimation(1, 4);
        Assert.Equal(new[] { false, true, false, false }, board.highlighter.Select(h => h.activeSelf));
        Assert.Contains("diceThrowClip", Printed());
        Assert.Same(board.diceAnimSprites[0], board.dice[1].sprite);
        // 0.03 s leaves frame 0 showing and 0.06 s shows frame 1, so frames advance every 0.05 s.
        Engine.Frame(0.03f);
        Assert.Same(board.diceAnimSprites[0], board.dice[1].sprite);
        Engine.Frame(0.03f);
        Assert.Same(board.diceAnimSprites[1], board.dice[1].sprite);
        for (int i = 2; i < board.diceAnimSprites.Length; i++)
        {
            Engine.Frame(0.05f);
            Assert.Same(board.diceAnimSprites[i], board.dice[1].sprite);
        }
        // One more 0.05 s step after the last animation frame replaces it with the rolled face.
        Engine.Frame(0.05f);
        Assert.Same(board.diceSprite[3], board.dice[1].sprite);

        board.PlayerDiceHighlighter(1);
        // The dice highlighter uses alpha rather than active state: only the chosen slot's dice is
        // opaque.
        Assert.Equal(new[] { 0f, 1f, 0f, 0f }, board.dice.Select(d => d.color.a));
        board.DisablePlayerHighlighter();
        Assert.All(board.highlighter, h => Assert.False(h.activeSelf));
    }

    [Fact]
    public void Win_RanksTheFinishersThenPopsTheWinPanelAndPaysSlotZeroSecond()
    {
        UIManager board = AgainstComputer(4);
        // Slot 2 finishing shows the home button and a one-based message, so slot 2 reads "Player
        // 3".
        board.Win(2);
        Assert.True(board.homeButton.activeSelf);
        Assert.True(board.playerWonText[2].enabled);
        Assert.Equal("Player 3 Won", board.playerWonText[2].text);
        board.Win(0);
        board.Win(1);
        // Finishers rank in finish order 2, 0, 1, and the one slot left, 3, goes last.
        Assert.Equal(new[] { "Computer2", "You", "Computer1", "Computer3" }, RankNames(board));
        // The third finisher of four ends the match; the win panel appears between 0.9 s and 1.1 s
        // later.
        Engine.Run(0.9f);
        Assert.False(board.winPanel.activeSelf);
        Engine.Run(0.2f);
        Assert.True(board.winPanel.activeSelf);
        Assert.True(board.gameOver);
        // The popup overshoots to 1.1, falls back to 0.9, then settles at 1.
        Assert.Equal(new[] { 0f, 1.1f, 0.9f, 1f }, board.winChildPanel.GetComponent<Animation>().playing.curves["localScale.x"].keys.Select(k => k.value));
        Assert.True(board.trophyImage.localScale.x > 1);
        // Slot 0 finishing second against the computer stores 100 coins.
        Assert.Equal(100, PlayerPrefs.GetInt("score"));
    }

    /// <summary>
    /// The cases show that slot 0 finishing first cheers but pays nothing, second or third pays
    /// 100, last pays nothing, and a local match neither cheers nor pays.
    /// </summary>
    [Theory]
    [InlineData(false, 2, new[] { 0 }, true, 0)]
    [InlineData(false, 4, new[] { 0, 1, 2 }, true, 0)]
    [InlineData(false, 4, new[] { 1, 2, 0 }, false, 100)]
    [InlineData(false, 4, new[] { 1, 2, 3 }, false, 0)]
    [InlineData(true, 4, new[] { 1, 0, 2 }, false, 0)]
    public void WinUI_CheersOrPaysOnlyForSlotZeroAgainstTheComputer(bool local, int players, int[] finishers, bool cheer, int coins)
    {
        UIManager board = local ? Local(players) : AgainstComputer(players);
        Printed();
        foreach (int slot in finishers)
        {
            board.Win(slot);
        }
        // 1.1 s is just past the win panel delay, so gameOver and the cheer have happened by then.
        Engine.Run(1.1f);
        Assert.True(board.gameOver);
        Assert.Equal(cheer, Printed().Contains("cheerClip"));
        Assert.Equal(coins, PlayerPrefs.GetInt("score"));
    }

    /// <summary>
    /// E.g. finishers {1, 0} followed by slots 2 and 3 give Computer1 You Computer2 Computer3.
    /// </summary>
    [Theory]
    [InlineData(new[] { 2 }, "Computer2 You Computer1 Computer3")]
    [InlineData(new[] { 1, 0 }, "Computer1 You Computer2 Computer3")]
    public void LeaveGame_RanksTheFinishersThenTheRestInSlotOrderWithoutCoins(int[] finishers, string ranks)
    {
        UIManager board = AgainstComputer(4);
        foreach (int slot in finishers)
        {
            board.Win(slot);
        }
        board.LeaveGame();
        Assert.Equal(ranks, string.Join(" ", RankNames(board)));
        Engine.Run(1.1f);
        Assert.True(board.winPanel.activeSelf);
        Assert.True(board.gameOver);
        // Leaving pays nothing, even when slot 0 has already finished.
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void RemainingWinners_AndAddRemainingNumberToList_UseTheListTheyAreGiven()
    {
        UIManager board = AgainstComputer(4);
        // The result lists the slots missing from the given list, in slot order, and ignores the
        // board's own finishers, as the repeat after Win(1) shows.
        Assert.Equal(new[] { 0, 1, 2 }, board.RemainingWinners(new List<int> { 3 }, 4));
        board.Win(1);
        Assert.Equal(new[] { 0, 1, 2 }, board.RemainingWinners(new List<int> { 3 }, 4));
        // For {2, 0} with four players, slot 1 is added and slot 3 is not, giving three entries.
        Assert.Equal(new[] { 2, 0, 1 }, board.AddRemainingNumberToList(new List<int> { 2, 0 }, 4));
        board.Win(0);
        board.Win(3);
        // After 1, 0 and 3 finish, the slot left over, 2, is ranked last.
        Assert.Equal("Computer2", RankNames(board)[3]);
    }

    [Fact]
    public void BackKey_PausesTimeSoWinUIWaits_NoResumes_WithTheWinPanelUpItGoesHome()
    {
        UIManager board = AgainstComputer(4);
        board.Win(1);
        board.Win(2);
        board.Win(3);
        // The back key on the board opens the pause panel and sets timeScale to 0, which also
        // holds back the pending win panel during the two seconds that follow.
        PressBack();
        Assert.True(board.escapePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Engine.Run(2);
        Assert.False(board.winPanel.activeSelf);
        // No closes the panel and restores time, so the win panel then shows within 1.1 s.
        board.No();
        Assert.False(board.escapePanel.activeSelf);
        Engine.Run(1.1f);
        Assert.True(board.winPanel.activeSelf);
        Printed();
        // With the win panel up, back returns to the menu and requests an interstitial instead of
        // pausing.
        PressBack();
        Assert.NotNull(Menu);
        Assert.Contains("interstitial", Printed());
    }

    [Fact]
    public void PauseYes_LoadsTheMenuWithTimeRunningAndAsksForAnAd()
    {
        AgainstComputer(2);
        PressBack();
        Printed();
        // Yes restores timeScale to 1 before loading the menu; without that the menu would start
        // frozen from the pause.
        Board.Yes();
        Engine.Frame();
        Assert.NotNull(Menu);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("interstitial", Printed());
    }

    [Fact]
    public void BoardRateAndShare_OpenTheStoreLinkAndTheShareSheet()
    {
        UIManager board = AgainstComputer(2);
        Printed();
        board.RateGame();
        board.ShareGame();
        string printed = Printed();
        Assert.Contains("device: opens https://play.google.com/store/apps/details?id=com.free.ludo.game", printed);
        Assert.Contains("share sheet: LUDO Game Download for Android - https://play.google.com/store/apps/details?id=com.free.ludo.game", printed);
    }

    [Fact]
    public void Walk_StandsOnTheFirstBaseThenStepsThroughTenPathSquaresWithAPulseEach()
    {
        AgainstComputer(2);
        // The first AIUtilities found in the scene is treated as the moving token.
        GameObject token = UnityEngine.Object.FindObjectOfType<AIUtilities>().gameObject;
        Vector3[] path = GlobalStorage.instance.playersPathPositions[0];
        // The token starts on its first base position and reaches the first path square by 0.6 s,
        // then needs up to 0.7 s more for each later step.
        Assert.Equal(GlobalStorage.instance.playerPositions[0][0], token.transform.position);
        Engine.Run(0.6f);
        Assert.Equal(path[0], token.transform.position);
        Engine.Run(0.7f);
        Assert.Equal(path[1], token.transform.position);
        var pulses = new HashSet<AnimationClip>();
        for (int frame = 0; frame < 400; frame++)
        {
            Engine.Frame();
            pulses.Add(token.GetComponent<Animation>().playing);
        }
        Assert.Equal(path[9], token.transform.position);
        // Every step plays a new clip, so collecting the distinct clips over 400 frames counts the
        // pulses.
        Assert.Equal(9, pulses.Count);
    }

    [Fact]
    public void MoveWithScale_PutsTheObjectAtTheStartAndMovesItToTheStopWithAPulse()
    {
        AgainstComputer(2);
        var piece = new GameObject("piece");
        piece.AddComponent<Animation>();
        // The object is placed at the start at once and its pulse begins in the same call; 0.52 s
        // is enough to reach the stop.
        UnityEngine.Object.FindObjectOfType<AIUtilities>().MoveWithScale(piece, new Vector3(1, 2, 0), new Vector3(3, 2, 0));
        Assert.Equal(new Vector3(1, 2, 0), piece.transform.position);
        Assert.NotNull(piece.GetComponent<Animation>().playing);
        Engine.Run(0.52f);
        Assert.Equal(new Vector3(3, 2, 0), piece.transform.position);
    }

    [Fact]
    public void CreateAnimation_GrowsEachAxisFromItsOwnScaleBy03AndReturns()
    {
        AgainstComputer(2);
        var piece = new GameObject("piece");
        piece.AddComponent<Animation>();
        piece.transform.localScale = new Vector3(1, 2, 1);
        UnityEngine.Object.FindObjectOfType<AIUtilities>()._CreateAnimation(piece);
        AnimationClip clip = piece.GetComponent<Animation>().playing;
        // Each axis rises by 0.3 from its own starting scale and returns, e.g. y goes 2, 2.3, 2 at
        // 0, 0.25 and 0.5 s.
        Assert.Equal(new[] { 1f, 1.3f, 1f }, new[] { 0f, 0.25f, 0.5f }.Select(clip.curves["localScale.x"].Evaluate));
        Assert.Equal(new[] { 2f, 2.3f, 2f }, new[] { 0f, 0.25f, 0.5f }.Select(clip.curves["localScale.y"].Evaluate));
    }

    /// <summary>
    /// The name is the text on the second child of each winner row, read in row order.
    /// </summary>
    static string[] RankNames(UIManager board)
        => board.winnerListParent.Select(row => row.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text).ToArray();
}
