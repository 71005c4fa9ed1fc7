/*
 * Runs the two-player match scene from its start to its result screens. Awake reads the bet from
 * PlayerPrefs and shows only the pre-game popup, and Start fills the win and coin texts, counts
 * the play and starts a one-time network check. Update casts a ray on each mouse-down and picks an
 * action by the name of the hit collider, such as loading a scene, opening a store link or sending
 * a purchase message. GameOver, run as a coroutine with the winner's name, acts once per scene: it
 * turns off both joysticks, records the result in PlayerPrefs and starts TouchedInvoke, which
 * swaps the score popup for the post-game popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class MainGame_Multiplayer : MonoBehaviour
{
    private Ray ray;
    private RaycastHit2D hit;
    public int player2Score;
    public int player1Score;
    public TextMesh player2ScoreText;
    public TextMesh player1ScoreText;
    public TextMesh player1WinsText;
    public TextMesh player2WinsText;
    public TextMesh timer3DText;
    public GameObject PostGamePopUp;
    public GameObject PreGamePopUp;
    public GameObject YourScorePopUp;
    public GameObject internetConnLost;
    /// <summary>
    /// Not set in this class.
    /// </summary>
    public bool gameStarted;
    private bool tappedForFirstTime;
    private bool timerStarted;
    /// <summary>
    /// Guards GameOver so that only its first run changes wins and coins.
    /// </summary>
    private bool gameOver;
    public TextMesh totalCashText1;
    public GameObject rateGameButton;
    /// <summary>
    /// Loaded from the "betAmount" key in Awake. PlayerPrefs.GetInt returns 0 when the key is
    /// unset, so a match with no stored bet moves no coins.
    /// </summary>
    public int betAmount;
    public TextMesh betAmountText;
    public Sounds sounds;
    public GameObject joystick1;
    public GameObject joystick2;
    public TextMesh whoWinsText;
    public TextMesh cashGainedOrLost;
    public TextMesh totalCashText;

    public virtual void Awake()
    {
        gameOver = false;
        if (GameObject.Find("FlurryPersistantObject"))
            GameObject.Find("FlurryPersistantObject").BroadcastMessage("TrackEvent", "Player started a multiplayer match");
        betAmount = PlayerPrefs.GetInt("betAmount");
        // Time.timeScale is global and stays set across scene loads, so it is set back to 1 here
        // to keep physics and timed waits at normal speed.
        Time.timeScale = 1;
        PreGamePopUp.SetActive(true);
        PostGamePopUp.SetActive(false);
        YourScorePopUp.SetActive(false);
        // Needs an active object named "Sounds" with a Sounds component, because every button
        // branch in Update plays its touch sound through this reference.
        sounds = (Sounds)GameObject.Find("Sounds").GetComponent(typeof(Sounds));
    }

    public virtual void Start()
    {
        // MainMenu.Awake sets both win counters to 0, so these totals only count matches since the
        // main menu was last loaded.
        player1WinsText.text = "Player 1 Wins\n" + PlayerPrefs.GetInt("player1wins");
        player2WinsText.text = "Player 2 Wins\n" + PlayerPrefs.GetInt("player2wins");
        totalCashText.text = "Total Coins\n" + PlayerPrefs.GetInt("totalCash");
        betAmountText.text = "Bet Amount\n" + betAmount;
        // The count goes up each time this scene loads. The play-again branch in Update uses it
        // modulo 5, and GameOver compares it with the rate-button threshold.
        PlayerPrefs.SetInt("numberOfTimesPlayed", PlayerPrefs.GetInt("numberOfTimesPlayed") + 1);
        Debug.Log("############ numberOfTimesPlayed = " + PlayerPrefs.GetInt("numberOfTimesPlayed"));
        totalCashText1.text = "Total Coins\n" + PlayerPrefs.GetInt("totalCash");
        // The network check runs once, when the scene starts. Losing the connection later does not
        // trigger it.
        StartCoroutine(CheckInternet());
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // GetRayIntersection returns the first 2D collider along the ray, and hit.collider is
            // null when the tap hits nothing.
            hit = Physics2D.GetRayIntersection(ray, float.PositiveInfinity);
            // The branch is empty so that a tap on the pre-game popup ends the chain and reaches
            // none of the buttons below it.
            if (hit.collider != null && hit.collider.transform.tag == "PreGamePopUp") {}
            else if (hit.collider != null && hit.collider.transform.name == "PlayAgainButton")
            {
                sounds.PlayTouchSound();
                // Example: after the 10th match the count is 10, and 10 % 5 == 0, so the rating
                // scene loads unless gameRated is 1 or 3. At 11, the multiplayer scene loads
                // directly.
                if (PlayerPrefs.GetInt("numberOfTimesPlayed") % 5 == 0 && PlayerPrefs.GetInt("gameRated") != 1 && PlayerPrefs.GetInt("gameRated") != 3)
                    Application.LoadLevel("acc_RatingScene");
                else
                    Application.LoadLevel("acc_multiplayerOnline");
            }
            else if (hit.collider != null && hit.collider.transform.name == "RestartButton")
            {
                sounds.PlayTouchSound();
                Application.LoadLevel("acc_mainMenuScene");
            }
            else if (hit.collider != null && hit.collider.transform.name == "MoreGamesButton")
            {
                sounds.PlayTouchSound();
                OpenMoreGames();
            }
            else if (hit.collider != null && hit.collider.transform.name == "MainMenuButton")
            {
                sounds.PlayTouchSound();
                Application.LoadLevel("acc_mainMenuScene");
            }
            else if (hit.collider != null && hit.collider.transform.name == "RateGameButton")
            {
                sounds.PlayTouchSound();
                ShowRateGameLink();
            }
            else if (hit.collider != null && hit.collider.transform.name == "RemoveAdsButton")
            {
                sounds.PlayTouchSound();
                GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToPurchaseProduct", 0);
            }
            else if (hit.collider != null && hit.collider.transform.name == "galaxyClash2Promo")
            {
                sounds.PlayTouchSound();
                // The "appstore" string picks the link. A value other than google, amazon or ios
                // opens nothing.
                if (PlayerPrefs.GetString("appstore") == "google")
                    Application.OpenURL("market://details?id=google.telronia.com.game.plane.client");
                else
                {
                    if (PlayerPrefs.GetString("appstore") == "amazon")
                        Application.OpenURL("amzn://apps/android?p=amazon.telronia.com.game.plane.client");
                    else
                    {
                        if (PlayerPrefs.GetString("appstore") == "ios")
                            Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_ios"));
                    }
                }
            }
            else if (hit.collider != null && hit.collider.transform.name == "YourScore")
            {
                sounds.PlayTouchSound();
                Touched();
            }
        }
        // Escape (the Android back key) goes to the main menu at any point, even in the middle of
        // a match.
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("acc_mainMenuScene");
    }

    public virtual IEnumerator GameOver(string whoWon)
    {
        if (!gameOver)
        {
            // The flag is set before the first yield, so a second call during the 0.35 s wait
            // still sees true and does nothing.
            gameOver = true;
            joystick1.SetActive(false);
            joystick2.SetActive(false);
            ShowChartBoostAd();
            // WaitForSeconds uses scaled time, so the time scale is set to 1 here to make the 0.35
            // s and 1 s delays pass.
            Time.timeScale = 1;
            yield return new WaitForSeconds(0.35f);
            YourScorePopUp.SetActive(true);
            // A whoWon value other than "Player1" or "Player2" still shows the score popup, but it
            // leaves the winner text, the wins and the coins unchanged.
            if (whoWon == "Player1")
            {
                whoWinsText.text = "Player 1 Wins\nCongrats";
                PlayerPrefs.SetInt("player1wins", PlayerPrefs.GetInt("player1wins") + 1);
                // Example: with a bet of 50 and 200 coins, a Player 1 win makes the total 250, and
                // a Player 2 win (next branch) makes it 150.
                PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + betAmount);
                cashGainedOrLost.text = "+" + betAmount;
            }
            else
            {
                if (whoWon == "Player2")
                {
                    whoWinsText.text = "Player 2 Wins\nCongrats";
                    PlayerPrefs.SetInt("player2wins", PlayerPrefs.GetInt("player2wins") + 1);
                    PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") - betAmount);
                    cashGainedOrLost.text = "-" + betAmount;
                }
            }
            // Both coin labels get the new total, whichever branch ran.
            totalCashText.text = totalCashText1.text = "Total Coins\n" + PlayerPrefs.GetInt("totalCash");
            // An unset threshold reads as 0, and then the rate button always shows.
            if (PlayerPrefs.GetInt("numberOfTimesPlayed") >= PlayerPrefs.GetInt("numberOfTimesNeededToPlayForRateGameToAppear"))
                rateGameButton.SetActive(true);
            else
                rateGameButton.SetActive(false);
            // The post-game popup appears 1 s later, so about 1.35 s after GameOver began.
            StartCoroutine(TouchedInvoke());
        }
    }

    public virtual void Touched()
    {
    }

    /// <summary>
    /// Replaces the score popup with the post-game popup after a 1 s wait, then sets "Player2No" to
    /// 0.
    /// </summary>
    public virtual IEnumerator TouchedInvoke()
    {
        yield return new WaitForSeconds(1.0f);
        YourScorePopUp.SetActive(false);
        PostGamePopUp.SetActive(true);
        PlayerPrefs.SetInt("Player2No", 0);
    }

    /// <summary>
    /// Checks reachability once. With no network, it shows the lost-connection notice for 2 s and
    /// then loads the main menu. Otherwise it ends at once.
    /// </summary>
    public virtual IEnumerator CheckInternet()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            internetConnLost.SetActive(true);
            yield return new WaitForSeconds(2);
            Application.LoadLevel("acc_mainMenuScene");
        }
    }

    /// <summary>
    /// Opens the rating link saved in PlayerPrefs under the key for the current "appstore" value.
    /// An unknown store value opens nothing.
    /// </summary>
    public virtual void ShowRateGameLink()
    {
        if (PlayerPrefs.GetString("appstore") == "google")
            Application.OpenURL(PlayerPrefs.GetString("rateGameLink_googlePlay"));
        else
        {
            if (PlayerPrefs.GetString("appstore") == "amazon")
                Application.OpenURL(PlayerPrefs.GetString("rateGameLink_amazon"));
            else
            {
                if (PlayerPrefs.GetString("appstore") == "ios")
                    Application.OpenURL(PlayerPrefs.GetString("rateGameLink_ios"));
                else
                {
                    if (PlayerPrefs.GetString("appstore") == "slideme")
                        Application.OpenURL(PlayerPrefs.GetString("rateGameLink_slideme"));
                    else
                    {
                        if (PlayerPrefs.GetString("appstore") == "opera")
                            Application.OpenURL(PlayerPrefs.GetString("rateGameLink_opera"));
                        else
                        {
                            if (PlayerPrefs.GetString("appstore") == "samsung")
                                Application.OpenURL(PlayerPrefs.GetString("rateGameLink_samsung"));
                            else
                            {
                                if (PlayerPrefs.GetString("appstore") == "mobango")
                                    Application.OpenURL(PlayerPrefs.GetString("rateGameLink_mobango"));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends the ad message only when the persistent object exists, so a scene without that object
    /// skips the ad.
    /// </summary>
    public virtual void ShowChartBoostAd()
    {
        if (GameObject.Find("ChartboostPersistentObject") != null)
            GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd");
    }

    /// <summary>
    /// Works like ShowRateGameLink but with the "moreGamesPage_" keys. An unknown store value opens
    /// nothing.
    /// </summary>
    public virtual void OpenMoreGames()
    {
        if (PlayerPrefs.GetString("appstore") == "google")
            Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_googlePlay"));
        else
        {
            if (PlayerPrefs.GetString("appstore") == "amazon")
                Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_amazon"));
            else
            {
                if (PlayerPrefs.GetString("appstore") == "ios")
                    Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_ios"));
                else
                {
                    if (PlayerPrefs.GetString("appstore") == "slideme")
                        Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_slideme"));
                    else
                    {
                        if (PlayerPrefs.GetString("appstore") == "opera")
                            Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_opera"));
                        else
                        {
                            if (PlayerPrefs.GetString("appstore") == "samsung")
                                Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_samsung"));
                            else
                            {
                                if (PlayerPrefs.GetString("appstore") == "mobango")
                                    Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_mobango"));
                            }
                        }
                    }
                }
            }
        }
    }

    public virtual void Showleaderboards()
    {
    }
}
