using UnityEngine;
using Xunit;

// 001: the main menu, the bet scene, the online match and the scenery.
public class MenuAndMatchTests : GameTest
{
    MainMenu menu;
    MainGame_Multiplayer match;

    public MenuAndMatchTests()
    {
        var sounds = Keep<Sounds>();
        sounds.touchSound = Clip("touch");
        sounds.coinSound = Clip("coin");
        Keep<ChartboostPersistentObject>();
        Host.Scene("acc_mainMenuScene", () =>
        {
            Buttons("PlayGameButton", "2PlayGameButton", "ExitGameButton", "BuyPropertiesButton", "RestorePurchasesButton", "RemoveAdsButton");
            menu = new GameObject("MainMenu").AddComponent<MainMenu>();
            menu.removeAdsButton = GameObject.Find("RemoveAdsButton");
            Wire(menu);
        });
        Host.Scene("acc_multiplayerOnline", () =>
        {
            Buttons("PlayAgainButton", "RestartButton", "MoreGamesButton", "MainMenuButton", "RateGameButton", "RemoveAdsButton", "galaxyClash2Promo");
            match = new GameObject("MainGame_Multiplayer").AddComponent<MainGame_Multiplayer>();
            match.rateGameButton = GameObject.Find("RateGameButton");
            Wire(match);
        });
    }

    [Fact]
    public void StoreButtonsBuyRemoveAdsAndRestoreThroughTheStore()
    {
        Store("google");
        Load("acc_mainMenuScene");
        Host.Tap("RemoveAdsButton");
        Assert.True(Logged("GoogleIAB.purchaseProduct(removeads)"));
        Assert.Equal(0, PlayerPrefs.GetInt("playerMadeAPurchase"));
        Prime31.Store.Pays = true;
        Host.Tap("RemoveAdsButton");
        Assert.Equal(1, PlayerPrefs.GetInt("playerMadeAPurchase"));
        Assert.True(Logged("AdMobAndroid.destroyBanner()"));
        PlayerPrefs.SetInt("playerMadeAPurchase", 0);
        Host.Tap("RestorePurchasesButton");
        Assert.Equal(1, PlayerPrefs.GetInt("playerMadeAPurchase"));
    }

    [Fact]
    public void MatchEndShowsTheWinnerAndSettlesTheBet()
    {
        PlayerPrefs.SetString("appstore", "google");
        PlayerPrefs.SetInt("totalCash", 500);
        PlayerPrefs.SetInt("betAmount", 100);
        PlayerPrefs.SetInt("numberOfTimesNeededToPlayForRateGameToAppear", 2);
        Load("acc_multiplayerOnline");
        match.gameObject.BroadcastMessage("GameOver", "Player1");
        Assert.False(match.joystick1.activeSelf || match.joystick2.activeSelf);
        Host.Run(1.1f);
        Assert.True(Logged("ChartboostAndroid.showInterstitial(GameOver)"));
        Assert.Equal("Player 1 Wins\nCongrats", match.whoWinsText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("player1wins"));
        Assert.Equal(600, PlayerPrefs.GetInt("totalCash"));
        Assert.Equal("+100", match.cashGainedOrLost.text);
        Assert.Equal("Total Coins\n600", match.totalCashText.text);
        Assert.Equal("Total Coins\n600", match.totalCashText1.text);
        Assert.False(match.rateGameButton.activeSelf);
        Host.Run(0.3f);
        Assert.True(match.PostGamePopUp.activeSelf && !match.YourScorePopUp.activeSelf);
        Load("acc_multiplayerOnline");
        match.gameObject.BroadcastMessage("GameOver", "Player2");
        Host.Run(0.4f);
        Assert.Equal("Player 2 Wins\nCongrats", match.whoWinsText.text);
        Assert.Equal(500, PlayerPrefs.GetInt("totalCash"));
        Assert.Equal("-100", match.cashGainedOrLost.text);
        Assert.True(match.rateGameButton.activeSelf);
    }

    [Fact]
    public void LostInternetAtMatchStartGoesBackToTheMainMenu()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Load("acc_multiplayerOnline");
        Assert.True(match.internetConnLost.activeSelf);
        Host.Run(2);
        Assert.Equal("acc_mainMenuScene", Application.loadedLevelName);
    }
    [Fact]
    public void GrassSpannerSpawnsGrassThatMovesRightAndIsRemovedPastEleven()
    {
        var grass = Host.Prefab("grass");
        grass.AddComponent<BackGrassScript>();
        var spanner = At("BackGrassSpanner", 8, -3).AddComponent<GrassSpannerScript>();
        spanner.grass = new[] { grass };
        spanner.moveSpeed = 0.5f;
        Host.Run(1.04f);
        var spawned = GameObject.Find("grass(Clone)");
        Assert.Equal(new Vector2(8.5f, -3), (Vector2)spawned.transform.position);
        Host.Run(0.2f);
        Assert.False(spawned);
    }
}
