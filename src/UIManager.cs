/*
 * Runs the in-game HUD of a board game for two to four seats: dice faces, turn highlights, seat
 * indicators, name labels, the finishing order and the pause and win panels. Awake publishes the
 * singleton and hides the panels. Start first calls PlayerColorSelection, which rotates the board
 * and reorders the seat arrays to the chosen colour, and only then copies the two-player arrays
 * over the live ones, so that order matters. Settings come from the PlayerPrefs keys NoOfPlayers
 * and GameType. Win and LeaveGame write winnerList and the rank rows, then schedule WinUI one
 * second later. WinUI shows the panel, sets gameOver and may award coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
 
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Other scripts reach the HUD through it, and the last instance to wake replaces
    /// any earlier one.
    /// </summary>
    public static UIManager instance;
    public Transform gameBoardTransform;
    public Transform[] playersIndicatorsTransform;
    /// <summary>
    /// One screen position per seat, in board order; PlayerColorSelection moves the indicators onto
    /// these.
    /// </summary>
    public Vector3[] indicatersBasePositions;
    /// <summary>
    /// dice is the live array indexed by player slot. tempdice holds the two-player order that
    /// Start copies in. tmepVirtualDice is the unrotated set that PlayerColorSelection permutes.
    /// </summary>
    public SpriteRenderer[] dice, tempdice, tmepVirtualDice;
    /// <summary>
    /// Filled only by PlayerColorSelection; stays all-null when the colour is "R" or unrecognised.
    /// </summary>
    SpriteRenderer[] virtualDice = new SpriteRenderer[4];
    public GameObject[] tempVirtualIndicater;
    /// <summary>
    /// Plays the same role as virtualDice for the indicator objects, and is filled under the same
    /// colours.
    /// </summary>
    GameObject[] virtualIndicater = new GameObject[4];
    public GameObject[] playerIndicaters, tempplayerIndicaters;
    public Sprite[] diceSprite;
    public Sprite[] diceAnimSprites;
    public Text[] playerWonText, tempplayerWonText;
    public GameObject winPanel, winChildPanel;
    public Text winText;
    public GameObject homeButton;
    public GameObject[] highlighter, tempHighlighter;
    public GameObject escapePanel;
    public GameObject escapeChildPanel;
    public Text escapeText;
    /// <summary>
    /// Set only in WinUI and never cleared here, so it stays true until the scene is loaded again.
    /// </summary>
    public bool gameOver = false;
    [Header("Winner Rank List")]
    public GameObject[] winnerListParent;
    public Text[] playerNameTexts, tempplayerNameTexts;
    int counterWin;
    bool isUserWon = false;
    /// <summary>
    /// Set by LeaveGame. Once true, WinUI awards no coins and reads only winnerList[0].
    /// </summary>
    bool isLeft = false;
    public RectTransform trophyImage;
 
    /// <summary>
    /// Indexed by player slot, not by rank, so each label names the slot that finished.
    /// </summary>
    string[] winStatus = { "Player 1 Won", "Player 2 Won", "Player 3 Won", "Player 4 Won" };
    /// <summary>
    /// Player slots in finishing order. When all but one have finished, the last slot is appended
    /// too, which makes it a full ranking.
    /// </summary>
    List<int> winnerList = new List<int>();
    /// <summary>
    /// Not read anywhere.
    /// </summary>
    int firstWinner = 11;
    /// <summary>
    /// Amount WinUI adds when slot 0 places second or third in a four-player GameType 1 game.
    /// </summary>
    int coins = 100;
 
    /// <summary>
    /// Sized to the player count in Start and indexed by slot when rank rows are filled; only the
    /// player counts Start lists fill it.
    /// </summary>
    string[] playerNames;
    string shareHeader = "LUDO Game";
    string playLink = "https://play.google.com/store/apps/details?id=com.free.ludo.game";
 
    private void Awake()
    {
        instance = this;
        winPanel.SetActive(false);
        homeButton.SetActive(false);
        escapePanel.SetActive(false);
        // Hides every highlight until the first dice roll picks one.
        DisablePlayerHighlighter();
    }
 
    private void Start()
    {
        // Must run before the copies below. It rewrites tempdice and tempplayerIndicaters, and the
        // two-player copy must pick up that rotated order.
        PlayerColorSelection();
        if (PlayerPrefs.GetInt("NoOfPlayers") == 2)
        {
            // Array.Copy overwrites the live entries in place. For two players, slots 0 and 1 then
            // point at the first two tempdice entries.
            System.Array.Copy(tempdice, dice, tempdice.Length);
            System.Array.Copy(tempplayerWonText, playerWonText, tempplayerWonText.Length);
            System.Array.Copy(tempplayerIndicaters, playerIndicaters, tempplayerIndicaters.Length);
            System.Array.Copy(tempHighlighter, highlighter, tempHighlighter.Length);
            // After the copy, slots 2 and 3 are seats with no player, so their indicators are
            // hidden.
            playerIndicaters[2].SetActive(false);
            playerIndicaters[3].SetActive(false);
        }
        if (PlayerPrefs.GetInt("NoOfPlayers") == 3)
        {
            playerIndicaters[3].SetActive(false);
        }
 
        for (int i = 0; i < playerWonText.Length; i++)
        {
            playerWonText[i].enabled = false;
        }
 
        // GameType 1 fills names for two or four players, and GameType 2 also for three. Any other
        // count leaves the labels and playerNames untouched.
        if (PlayerPrefs.GetInt("GameType") == 1)
        {
            if (PlayerPrefs.GetInt("NoOfPlayers") == 2)
            {
                // Copies playerNameTexts.Length items, so tempplayerNameTexts must be at least
                // that long.
                System.Array.Copy(tempplayerNameTexts, playerNameTexts, playerNameTexts.Length);
                playerNameTexts[2].enabled = false;
                playerNameTexts[3].enabled = false;
                playerNames = new string[2];
                playerNames[0] = PlayerPrefs.GetString("player1name");
                playerNames[1] = PlayerPrefs.GetString("player2name");
                playerNameTexts[0].text = playerNames[0];
                playerNameTexts[1].text = playerNames[1];
            }
            else if (PlayerPrefs.GetInt("NoOfPlayers") == 4)
            {
                playerNames = new string[4];
                playerNames[0] = PlayerPrefs.GetString("player1name");
                playerNames[1] = PlayerPrefs.GetString("player2name");
                playerNames[2] = PlayerPrefs.GetString("player3name");
                playerNames[3] = PlayerPrefs.GetString("player4name");
                playerNameTexts[0].text = playerNames[0];
                playerNameTexts[1].text = playerNames[1];
                playerNameTexts[2].text = playerNames[2];
                playerNameTexts[3].text = playerNames[3];
            }
        }
        else if (PlayerPrefs.GetInt("GameType") == 2)
        {
            if (PlayerPrefs.GetInt("NoOfPlayers") == 2)
            {
                System.Array.Copy(tempplayerNameTexts, playerNameTexts, playerNameTexts.Length);
                playerNameTexts[2].enabled = false;
                playerNameTexts[3].enabled = false;
                playerNames = new string[2];
                playerNames[0] = PlayerPrefs.GetString("player1name");
                playerNames[1] = PlayerPrefs.GetString("player2name");
                playerNameTexts[0].text = playerNames[0];
                playerNameTexts[1].text = playerNames[1];
            }
            else if (PlayerPrefs.GetInt("NoOfPlayers") == 3)
            {
                playerNameTexts[3].enabled = false;
                playerNames = new string[3];
                playerNames[0] = PlayerPrefs.GetString("player1name");
                playerNames[1] = PlayerPrefs.GetString("player2name");
                playerNames[2] = PlayerPrefs.GetString("player3name");
                playerNameTexts[0].text = playerNames[0];
                playerNameTexts[1].text = playerNames[1];
                playerNameTexts[2].text = playerNames[2];
            }
            else if (PlayerPrefs.GetInt("NoOfPlayers") == 4)
            {
                playerNames = new string[4];
                playerNames[0] = PlayerPrefs.GetString("player1name");
                playerNames[1] = PlayerPrefs.GetString("player2name");
                playerNames[2] = PlayerPrefs.GetString("player3name");
                playerNames[3] = PlayerPrefs.GetString("player4name");
                playerNameTexts[0].text = playerNames[0];
                playerNameTexts[1].text = playerNames[1];
                playerNameTexts[2].text = playerNames[2];
                playerNameTexts[3].text = playerNames[3];
            }
        }
 
        AdmobManager.instance.ShowInterstitial();
    }
 
    private void Update()
    {
        // Unity reports the Android back button as KeyCode.Escape, so this is the back-button
        // handler.
        if (Input.GetKeyDown(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
            Escape();
        }
    }
 
    public void Escape()
    {
        // Does nothing while the pause panel is open. The inner test repeats the outer one, so
        // only the win panel chooses between pausing and going home.
        if (!escapePanel.activeSelf)
        {
            if (!escapePanel.activeSelf && !winPanel.activeSelf)
            {
                escapePanel.SetActive(true);
                SoundsManager.instance.PlayUIButtonClickSound();
                // Scaled time stops, which freezes WaitForSeconds waits such as the dice roll
                // until Yes or No sets it back to 1.
                Time.timeScale = 0;
            }
            else if (winPanel.activeSelf)
            {
                ReturnBackToHome();
            }
        }
    }
 
    public void Yes()
    {
        // timeScale is global and persists across scene loads, so it is reset before the menu
        // loads.
        Time.timeScale = 1;
        SceneManager.LoadScene("MENU");
        AdmobManager.instance.ShowInterstitial();
    }
 
    public void No()
    {
        Time.timeScale = 1;
        escapePanel.SetActive(false);
    }
 
    /// <summary>
    /// playerindex is the slot (0..3). diceindex is the face value counted from 1, and
    /// diceSprite[diceindex - 1] must exist.
    /// </summary>
    public void PlayDiceAnimation(int playerindex, int diceindex)
    {
        PlayerHighlighter(playerindex);
        StartCoroutine(PlayDiceAnim(playerindex, diceindex));
    }
 
    IEnumerator PlayDiceAnim(int playerIndex, int diceIndex)
    {
        SoundsManager.instance.PlayDiceThrowSounds();
        // Each frame sprite shows for 0.05 s. With six frames, the roll lasts about 0.3 s before
        // the final face appears.
        for (int i = 0; i < diceAnimSprites.Length; i++)
        {
            dice[playerIndex].sprite = diceAnimSprites[i];
            yield return new WaitForSeconds(0.05f);
        }
        // A roll of 1 shows diceSprite[0].
        dice[playerIndex].sprite = diceSprite[diceIndex - 1];
    }
 
    public void PlayerHighlighter(int playerIndex)
    {
        highlighter[playerIndex].SetActive(true);
        for (int i = 0; i < highlighter.Length; i++)
        {
            if (playerIndex != i)
            {
                highlighter[i].SetActive(false);
            }
        }
    }
 
    public void PlayerDiceHighlighter(int playerIndex)
    {
        // The chosen die keeps alpha 1 and every other die gets alpha 0, which hides it while
        // keeping it active.
        dice[playerIndex].color = new Color(255, 255, 255, 1);
        for (int i = 0; i < dice.Length; i++)
        {
 
            if (playerIndex != i)
            {
                dice[i].color = new Color(255, 255, 255, 0);
            }
        }
    }
 
    public void DisablePlayerHighlighter()
    {
        for (int i = 0; i < highlighter.Length; i++)
        {
            highlighter[i].SetActive(false);
        }
    }
 
    /// <summary>
    /// Called once per finishing slot. The full ranking is written only when the number of
    /// finishers reaches the player count minus one. AddRemainingNumberToList then appends the last
    /// slot, and WinUI is scheduled.
    /// </summary>
    public void Win(int playerIndex)
    {
        // The first finisher reveals the home button.
        if (winnerList.Count == 0)
        {
            SetActiveHomeButton();
        }
        winnerList.Add(playerIndex);
        Debug.Log("GAME WON BY = " + playerIndex + " Player");
        playerWonText[playerIndex].enabled = true;
        playerWonText[playerIndex].text = winStatus[playerIndex];
        if (PlayerPrefs.GetInt("GameType") == 1)
        {
            if (PlayerPrefs.GetInt("NoOfPlayers") == 2 && winnerList.Count == 1)
            {
                winnerListParent[2].SetActive(false);
                winnerListParent[3].SetActive(false);
                winnerListParent[0].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[0]];
                // Two players, slot 1 finishes: winnerList [1] becomes [1, 0]. Row 0 then shows
                // playerNames[1] and row 1 shows playerNames[0].
                winnerList = AddRemainingNumberToList(winnerList, 2);
                winnerListParent[1].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[1]];
                // Invoke looks WinUI up by name, so renaming that method stops the panel from
                // appearing.
                Invoke("WinUI", 1);
            }
            else if (PlayerPrefs.GetInt("NoOfPlayers") == 4 && winnerList.Count == 3)
            {
                winnerListParent[0].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[0]];
                winnerListParent[1].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[1]];
                winnerListParent[2].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[2]];
                winnerList = AddRemainingNumberToList(winnerList, 4);
                winnerListParent[3].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[3]];
                Invoke("WinUI", 1);
            }
        }
        else if (PlayerPrefs.GetInt("GameType") == 2)
        {
            if (PlayerPrefs.GetInt("NoOfPlayers") == 2 && winnerList.Count == 1)
            {
                winnerListParent[2].SetActive(false);
                winnerListParent[3].SetActive(false);
                winnerListParent[0].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[0]];
                winnerList = AddRemainingNumberToList(winnerList, 2);
                winnerListParent[1].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[1]];
                Invoke("WinUI", 1);
            }
            else if (PlayerPrefs.GetInt("NoOfPlayers") == 3 && winnerList.Count == 2)
            {
                winnerListParent[3].SetActive(false);
                winnerListParent[0].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[0]];
                winnerListParent[1].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[1]];
                winnerList = AddRemainingNumberToList(winnerList, 3);
                winnerListParent[2].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[2]];
                Invoke("WinUI", 1);
            }
            else if (PlayerPrefs.GetInt("NoOfPlayers") == 4 && winnerList.Count == 3)
            {
                winnerListParent[0].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[0]];
                winnerListParent[1].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[1]];
                winnerListParent[2].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[2]];
                winnerList = AddRemainingNumberToList(winnerList, 4);
                winnerListParent[3].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[3]];
                Invoke("WinUI", 1);
            }
        }
    }
 
    /// <summary>
    /// Both the limit and the finished slots must be in 0..limit-1. Example: with limit 4 and
    /// finishers [2, 0], the remainders are [1, 3] and 1 is appended to the list given, which is
    /// returned.
    /// </summary>
    public List<int> AddRemainingNumberToList(List<int> winnerlist, int limit)
    {
        List<int> RemainingNumbers = new List<int>();
        for (int i = 0; i < limit; i++)
        {
            RemainingNumbers.Add(i);
        }
        for (int i = 0; i < winnerlist.Count; i++)
        {
            // List.Remove drops only the first match and ignores values that are not present.
            RemainingNumbers.Remove(winnerlist[i]);
        }
        // Takes the smallest unfinished slot. If none remain, indexing the empty list throws
        // ArgumentOutOfRangeException.
        winnerlist.Add(RemainingNumbers[0]);
        return winnerlist;
    }
 
 
    /// <summary>
    /// Same subtraction as above, but it returns the unfinished slots in ascending order and leaves
    /// winnerlist as it is. Example: limit 4 and [3] give [0, 1, 2].
    /// </summary>
    public List<int> RemainingWinners(List<int> winnerlist, int limit)
    {
        List<int> RemainingNumbers = new List<int>();
        for (int i = 0; i < limit; i++)
        {
            RemainingNumbers.Add(i);
        }
        for (int i = 0; i < winnerlist.Count; i++)
        {
            RemainingNumbers.Remove(winnerlist[i]);
        }
        return RemainingNumbers;
    }
 
    /// <summary>
    /// Runs through Invoke one second after the ranking rows are filled. It shows the panel with a
    /// pop-in and a trophy bounce.
    /// </summary>
    public void WinUI()
    {
        winPanel.SetActive(true);
        AnimationPopUpPanel(winChildPanel);
        SoundsManager.instance.PlayUIButtonClickSound();
        UIRectScaleAnimations(trophyImage);
        if (PlayerPrefs.GetInt("GameType") == 1)
        {
            if (PlayerPrefs.GetInt("NoOfPlayers") == 2)
            {
                // winnerList[0] == 0 means slot 0 finished first, which plays the cheer.
                if (winnerList[0] == 0)
                {
                    SoundsManager.instance.PlayCheerSound();
                }
            }
            else if (PlayerPrefs.GetInt("NoOfPlayers") == 4)
            {
                if (winnerList[0] == 0)
                {
                    SoundsManager.instance.PlayCheerSound();
                }
                else if (!isLeft && winnerList[1] == 0)
                {
                    ScoreManager.instance.IncreaseCurrentScore(coins);
                }
                else if (!isLeft && winnerList[2] == 0)
                {
                    ScoreManager.instance.IncreaseCurrentScore(coins);
                }
            }
        }
 
 
        gameOver = true;
        for (int i = 0; i < winnerList.Count; i++)
        {
            Debug.Log("WINNER = " + winnerList[i]);
        }
    }
 
    /// <summary>
    /// Ends the game early. Finishers keep their rows, and the remaining slots fill the lower rows
    /// in ascending slot order, not by board progress. winnerList itself is not extended. Other
    /// counts only set isLeft.
    /// </summary>
    public void LeaveGame()
    {
        isLeft = true;
        if (PlayerPrefs.GetInt("GameType") == 1)
        {
            if (PlayerPrefs.GetInt("NoOfPlayers") == 4)
            {
                if (winnerList.Count == 1)
                {
                    winnerListParent[0].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[0]];
                    // Example: four players and winnerList [2] give tempList [0, 1, 3], which
                    // fills rows 1 to 3.
                    List<int> tempList = RemainingWinners(winnerList, 4);
                    winnerListParent[1].transform.GetChild(1).GetComponent<Text>().text = playerNames[tempList[0]];
                    winnerListParent[2].transform.GetChild(1).GetComponent<Text>().text = playerNames[tempList[1]];
                    winnerListParent[3].transform.GetChild(1).GetComponent<Text>().text = playerNames[tempList[2]];
                    Invoke("WinUI", 1);
                }
                else if (winnerList.Count == 2)
                {
                    winnerListParent[0].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[0]];
                    winnerListParent[1].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[1]];
                    List<int> tempList = RemainingWinners(winnerList, 4);
                    winnerListParent[2].transform.GetChild(1).GetComponent<Text>().text = playerNames[tempList[0]];
                    winnerListParent[3].transform.GetChild(1).GetComponent<Text>().text = playerNames[tempList[1]];
                    Invoke("WinUI", 1);
                }
            }
        }
        else if (PlayerPrefs.GetInt("GameType") == 2)
        {
            if (PlayerPrefs.GetInt("NoOfPlayers") == 3 && winnerList.Count == 1)
            {
                // A three-player game uses only three rows.
                winnerListParent[3].SetActive(false);
                winnerListParent[0].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[0]];
                List<int> tempList = RemainingWinners(winnerList, 3);
                winnerListParent[1].transform.GetChild(1).GetComponent<Text>().text = playerNames[tempList[0]];
                winnerListParent[2].transform.GetChild(1).GetComponent<Text>().text = playerNames[tempList[1]];
                Invoke("WinUI", 1);
            }
            else if (PlayerPrefs.GetInt("NoOfPlayers") == 4)
            {
                if (winnerList.Count == 1)
                {
                    winnerListParent[0].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[0]];
                    List<int> tempList = RemainingWinners(winnerList, 4);
                    winnerListParent[1].transform.GetChild(1).GetComponent<Text>().text = playerNames[tempList[0]];
                    winnerListParent[2].transform.GetChild(1).GetComponent<Text>().text = playerNames[tempList[1]];
                    winnerListParent[3].transform.GetChild(1).GetComponent<Text>().text = playerNames[tempList[2]];
                    Invoke("WinUI", 1);
                }
                else if (winnerList.Count == 2)
                {
                    winnerListParent[0].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[0]];
                    winnerListParent[1].transform.GetChild(1).GetComponent<Text>().text = playerNames[winnerList[1]];
                    List<int> tempList = RemainingWinners(winnerList, 4);
                    winnerListParent[2].transform.GetChild(1).GetComponent<Text>().text = playerNames[tempList[0]];
                    winnerListParent[3].transform.GetChild(1).GetComponent<Text>().text = playerNames[tempList[1]];
                    Invoke("WinUI", 1);
                }
            }
        }
    }
 
    public void ReturnBackToHome()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        SceneManager.LoadScene("MENU");
        AdmobManager.instance.ShowInterstitial();
    }
 
    public void SetActiveHomeButton()
    {
        homeButton.SetActive(true);
    }
 
    /// <summary>
    /// Rotates the board so the chosen colour takes the seat that R uses, and rotates the
    /// seat-indexed arrays to match. For B, G and Y, live slot i takes tmepVirtualDice[(i + 3) %
    /// 4], [(i + 2) % 4] or [(i + 1) % 4] respectively, and the indicators follow the same mapping.
    /// </summary>
    public void PlayerColorSelection()
    {
        string playerChosenColor = PlayerPrefs.GetString("PlayerColor");
        switch (playerChosenColor)
        {
            case "R":
                break;
            case "B":
                //Rotate -90
                gameBoardTransform.Rotate(new Vector3(0, 0, -90));
 
                virtualDice[0] = tmepVirtualDice[3];
                virtualDice[1] = tmepVirtualDice[0];
                virtualDice[2] = tmepVirtualDice[1];
                virtualDice[3] = tmepVirtualDice[2];
 
                System.Array.Copy(virtualDice, dice, virtualDice.Length);
                // tempdice takes rotated seats in the order 0, 2, 1, 3. A two-player game, which
                // Start copies from this array, therefore plays on seats two steps apart.
                tempdice[0] = virtualDice[0];
                tempdice[1] = virtualDice[2];
                tempdice[2] = virtualDice[1];
                tempdice[3] = virtualDice[3];
 
                // Each indicator moves onto the base position of the seat it now serves. Example:
                // tempVirtualIndicater[3] goes to position 0 and becomes slot 0.
                tempVirtualIndicater[3].transform.position = indicatersBasePositions[0];
                tempVirtualIndicater[0].transform.position = indicatersBasePositions[1];
                tempVirtualIndicater[1].transform.position = indicatersBasePositions[2];
                tempVirtualIndicater[2].transform.position = indicatersBasePositions[3];
 
                virtualIndicater[0] = tempVirtualIndicater[3];
                virtualIndicater[1] = tempVirtualIndicater[0];
                virtualIndicater[2] = tempVirtualIndicater[1];
                virtualIndicater[3] = tempVirtualIndicater[2];
 
                System.Array.Copy(virtualIndicater, playerIndicaters, virtualIndicater.Length);
                tempplayerIndicaters[0] = virtualIndicater[0];
                tempplayerIndicaters[1] = virtualIndicater[2];
                tempplayerIndicaters[2] = virtualIndicater[1];
                tempplayerIndicaters[3] = virtualIndicater[3];
                break;
            case "G":
                //Rotate -180
                gameBoardTransform.Rotate(new Vector3(0, 0, -180));
 
                // Half turn: slot 0 uses tmepVirtualDice[2] and slot 2 uses tmepVirtualDice[0].
                virtualDice[0] = tmepVirtualDice[2];
                virtualDice[1] = tmepVirtualDice[3];
                virtualDice[2] = tmepVirtualDice[0];
                virtualDice[3] = tmepVirtualDice[1];
                System.Array.Copy(virtualDice, dice, virtualDice.Length);
                tempdice[0] = virtualDice[0];
                tempdice[1] = virtualDice[2];
                tempdice[2] = virtualDice[1];
                tempdice[3] = virtualDice[3];
 
                tempVirtualIndicater[2].transform.position = indicatersBasePositions[0];
                tempVirtualIndicater[3].transform.position = indicatersBasePositions[1];
                tempVirtualIndicater[0].transform.position = indicatersBasePositions[2];
                tempVirtualIndicater[1].transform.position = indicatersBasePositions[3];
 
                virtualIndicater[0] = tempVirtualIndicater[2];
                virtualIndicater[1] = tempVirtualIndicater[3];
                virtualIndicater[2] = tempVirtualIndicater[0];
                virtualIndicater[3] = tempVirtualIndicater[1];
 
                System.Array.Copy(virtualIndicater, playerIndicaters, virtualIndicater.Length);
                tempplayerIndicaters[0] = virtualIndicater[0];
                tempplayerIndicaters[1] = virtualIndicater[2];
                tempplayerIndicaters[2] = virtualIndicater[1];
                tempplayerIndicaters[3] = virtualIndicater[3];
                break;
            case "Y":
                //Rotate -270
                gameBoardTransform.Rotate(new Vector3(0, 0, -270));
 
                // Slot 0 uses tmepVirtualDice[1], and each next slot takes the next die, wrapping
                // to 0.
                virtualDice[0] = tmepVirtualDice[1];
                virtualDice[1] = tmepVirtualDice[2];
                virtualDice[2] = tmepVirtualDice[3];
                virtualDice[3] = tmepVirtualDice[0];
                System.Array.Copy(virtualDice, dice, virtualDice.Length);
                tempdice[0] = virtualDice[0];
                tempdice[1] = virtualDice[2];
                tempdice[2] = virtualDice[1];
                tempdice[3] = virtualDice[3];
 
                tempVirtualIndicater[1].transform.position = indicatersBasePositions[0];
                tempVirtualIndicater[2].transform.position = indicatersBasePositions[1];
                tempVirtualIndicater[3].transform.position = indicatersBasePositions[2];
                tempVirtualIndicater[0].transform.position = indicatersBasePositions[3];
 
                virtualIndicater[0] = tempVirtualIndicater[1];
                virtualIndicater[1] = tempVirtualIndicater[2];
                virtualIndicater[2] = tempVirtualIndicater[3];
                virtualIndicater[3] = tempVirtualIndicater[0];
                System.Array.Copy(virtualIndicater, playerIndicaters, virtualIndicater.Length);
                tempplayerIndicaters[0] = virtualIndicater[0];
                tempplayerIndicaters[1] = virtualIndicater[2];
                tempplayerIndicaters[2] = virtualIndicater[1];
                tempplayerIndicaters[3] = virtualIndicater[3];
                break;
            default:
                break;
        }
    }
 
    public void UIRectScaleAnimations(RectTransform rectToAnimate)
    {
        float scalingFactor = 2f;
        // Example: a scale of (1, 1, 1) jumps to (3, 3, 3), then eases elastically back to (1, 1,
        // 1) over 1 s.
        Vector3 newScale = new Vector3(rectToAnimate.localScale.x + scalingFactor, rectToAnimate.localScale.y + scalingFactor, rectToAnimate.localScale.z + scalingFactor);
        Vector3 originalScale = rectToAnimate.localScale;
        rectToAnimate.localScale = newScale;
        LeanTween.scale(rectToAnimate, originalScale, 1).setEase(LeanTweenType.easeInOutElastic);
    }
 
    public void RateGame()
    {
        Debug.Log("Rate Game");
        SoundsManager.instance.PlayUIButtonClickSound();
        // Only on Android is the store page opened; on other platforms only the log and the click
        // sound run.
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
 
    /// <summary>
    /// The scale goes 0 → 1.1 at 0.3 s → 0.9 at 0.4 s, and settles at 1.0 at 0.5 s. The object
    /// needs an Animation component, and each call adds a new clip.
    /// </summary>
    public void AnimationPopUpPanel(GameObject goAnim)
    {
        Animation anim = goAnim.GetComponent<Animation>();
        AnimationClip animationClip = new AnimationClip();
        animationClip.legacy = true;
 
        Keyframe[] keys = new Keyframe[4];
        keys[0] = new Keyframe(0.0f, 0.0f);
        keys[1] = new Keyframe(0.3f, 1.1f);
        keys[2] = new Keyframe(0.4f, 0.9f);
        keys[3] = new Keyframe(0.5f, 1.0f);
        AnimationCurve scaleCurve = new AnimationCurve(keys);
        animationClip.SetCurve("", typeof(Transform), "localScale.x", scaleCurve);
        animationClip.SetCurve("", typeof(Transform), "localScale.y", scaleCurve);
        anim.AddClip(animationClip, animationClip.name);
        anim.Play(animationClip.name);
    }
}
