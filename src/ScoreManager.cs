using UnityEngine;

/// <summary>
/// Keeps the player's coin score in PlayerPrefs, and is kept across scene loads.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void IncreaseCurrentScore(int coins)
    {
        PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + coins);
    }
}
