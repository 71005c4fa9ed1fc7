/*
 * Runs the main menu. Awake clears both players' win counters, hides the remove-ads button once a
 * purchase has been recorded, and refreshes the coin text every second. Update casts a ray on each
 * mouse-down and, by the name of the hit collider, loads a scene or sends a purchase message. Both
 * the exit button and Escape call DoExitGame, which sends an ad message and quits two seconds
 * later.
 */
using System;
using UnityEngine;
[Serializable]
public class MainMenu : MonoBehaviour
{
    public GameObject exitGameButton;
    public Sounds sounds;
    public GameObject restorePurchasesButton;
    public GameObject removeAdsButton;
    public TextMesh totalCashText;
    public virtual void Awake()
    {
        // These counters feed the win totals in the multiplayer scene, so each visit to the menu
        // starts those totals again at 0.
        PlayerPrefs.SetInt("player1wins", 0);
        PlayerPrefs.SetInt("player2wins", 0);
        if (PlayerPrefs.GetInt("playerMadeAPurchase") == 1)
            removeAdsButton.SetActive(false);
        Time.timeScale = 1;
        sounds = (Sounds)GameObject.Find("Sounds").GetComponent(typeof(Sounds));
        // The first refresh comes after 1 s and then one follows every second, so coin changes
        // made elsewhere show up within about a second.
        InvokeRepeating("UpdateCoinsAmount", 1, 1);
    }

    public virtual void UpdateCoinsAmount()
    {
        totalCashText.text = "Your Coins : " + PlayerPrefs.GetInt("totalCash");
    }

    public virtual void Start()
    {
        Time.timeScale = 1;
        // 0 % 5 == 0, so a play count of 0, 5, 10 and so on shows an interstitial ad each time the
        // menu starts.
        if (PlayerPrefs.GetInt("numberOfTimesPlayed") % 5 == 0)
            AppLovin.ShowInterstitial();
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            var hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
            if (hit.collider != null && hit.collider.transform.name == "PlayGameButton")
            {
                sounds.PlayTouchSound();
                Application.LoadLevel("acc_mainGameScene");
            }
            else if (hit.collider != null && hit.collider.transform.name == "2PlayGameButton")
            {
                sounds.PlayTouchSound();
                Application.LoadLevel("acc_multiplayerOnline");
            }
            else if (hit.collider != null && hit.collider.transform.name == "ExitGameButton")
            {
                sounds.PlayTouchSound();
                DoExitGame();
            }
            else if (hit.collider != null && hit.collider.transform.name == "BuyPropertiesButton")
            {
                sounds.PlayTouchSound();
                Application.LoadLevel("acc_PropertyScene");
            }
            else if (hit.collider != null && hit.collider.transform.name == "RestorePurchasesButton")
            {
                sounds.PlayTouchSound();
                GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToRestorePurchases");
            }
            else if (hit.collider != null && hit.collider.transform.name == "RemoveAdsButton")
            {
                sounds.PlayTouchSound();
                GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToPurchaseProduct", 0);
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
            DoExitGame();
    }

    public virtual void DoExitGame()
    {
        print("exit game tapped");
        GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd_invoked");
        // The 2 s delay comes before Application.Quit, which has no effect in the Unity editor.
        Invoke("ExitGameNow", 2);
    }

    public virtual void ExitGameNow()
    {
        Application.Quit();
    }
}
