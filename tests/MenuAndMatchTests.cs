/*
 * Tests the main menu, bet scene and online match, plus standalone scenery, coin, text and
 * clean-up behaviours, by loading scenes, tapping buttons, pressing keys and advancing time
 * through Host. The constructor registers a builder for each of three scene names. Each builder
 * creates that scene's named button objects and main component, then stores the component in a
 * field. Each test sets PlayerPrefs before loading, because the scene code reads them on load. It
 * then drives input and checks texts, prefs, the Host log and the loaded level name.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

// 001: the main menu, the bet scene, the online match and the scenery.
public class MenuAndMatchTests : GameTest
{
    /// <summary>
    /// Filled in by the scene builders below, so a test reads them only after loading the matching
    /// scene.
    /// </summary>
    MainMenu menu;
    MainGame_Multiplayer match;
    BetScene bet;

    public MenuAndMatchTests()
    {
        Wire(Keep<Sounds>());
        Keep<ChartboostPersistentObject>();
        Host.Scene("acc_mainMenuScene", () =>
        {
            Buttons("PlayGameButton", "2PlayGameButton", "ExitGameButton", "BuyPropertiesButton", "RestorePurchasesButton", "RemoveAdsButton");
            menu = new GameObject("MainMenu").AddComponent<MainMenu>();
            // The menu test toggles this button's active state, so the reference is set by hand to
            // the object created just above.
            menu.removeAdsButton = GameObject.Find("RemoveAdsButton");
            Wire(menu);
        });
        Host.Scene("acc_multiplayerOnline", () =>
        {
            Buttons("PlayAgainButton", "RestartButton", "MoreGamesButton", "MainMenuButton", "RateGameButton", "RemoveAdsButton", "galaxyClash2Promo");
            match = new GameObject("MainGame_Multiplayer").AddComponent<MainGame_Multiplayer>();
            match.rateGameButton = GameObject.Find("RateGameButton");
            Wire(match);
            new GameObject("FindingAMatch").AddComponent<SpriteRenderer>();
            // The object carries both the TextMesh that FindingAPlayer writes to and the script
            // itself, so the match-start test can read its text by name.
            var findingAPlayer = new GameObject("FindingAPlayer").AddComponent<TextMesh>().gameObject.AddComponent<FindingAPlayer>();
            // Setting the minimum and maximum search time to the same value makes the wait fixed
            // at 1. That is why one Host.Run(1) in the match-start test is enough to see the
            // connected text.
            findingAPlayer.minTime = findingAPlayer.maxTime = 1;
            // Gives the finder the match's timer object. The match-start test expects that object
            // inactive at load and active two time units later.
            findingAPlayer.timerGO = match.timer3DText.gameObject;
            new GameObject("PreGamePopUpText_Player1").AddComponent<TextMesh>().gameObject.AddComponent<PreGamePopUpText_Player1>();
        });
        Host.Scene("acc_BetScene", () =>
        {
            Buttons("PlayGameButton", "MainMenuButton", "GetMoreCashButton");
            bet = Wire(new GameObject("BetScene").AddComponent<BetScene>());
        });
    }

    /// <summary>
    /// Throws NullReferenceException if no object has that name or the object has no TextMesh.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

    static void InScene(string name) => Equal(name, Application.loadedLevelName);

    // In a fresh scene, a tap on the button loads the other scene.
    static void Leads(string from, string button, string to)
    {
        // Loads the scene fresh, so a tap in one Leads call is not affected by the scene change
        // from the previous call.
        Load(from);
        Host.Tap(button);
        InScene(to);
    }

    [Fact]
    public void MainMenuButtonsCoinsWinsAndEveryFifthPlayAd()
    {
        // With a play count of 5, loading the menu logs an interstitial and shows the remove-ads
        // button, and the stored 3 wins are reset to 0 on load.
        PlayerPrefs.SetInt("totalCash", 42);
        PlayerPrefs.SetInt("player1wins", 3);
        PlayerPrefs.SetInt("numberOfTimesPlayed", 5);
        Load("acc_mainMenuScene");
        Equal(0, Pref("player1wins"));
        True(Logged("AppLovin.ShowInterstitial()") && menu.removeAdsButton.activeSelf);
        Host.Run(1);
        Equal("Your Coins : 42", menu.totalCashText.text);
        // With a purchase recorded and the count at 6, the next load hides the remove-ads button.
        // Single then checks that the log still holds only the interstitial from the first load.
        PlayerPrefs.SetInt("playerMadeAPurchase", 1);
        PlayerPrefs.SetInt("numberOfTimesPlayed", 6);
        Leads("acc_mainMenuScene", "PlayGameButton", "acc_mainGameScene");
        False(menu.removeAdsButton.activeSelf);
        Single(Host.Log, "AppLovin.ShowInterstitial()");
        Leads("acc_mainMenuScene", "BuyPropertiesButton", "acc_PropertyScene");
        Leads("acc_mainMenuScene", "2PlayGameButton", "acc_multiplayerOnline");
    }

    [Fact]
    public void ExitShowsAChartboostAdAndQuitsTwoSecondsLater()
    {
        // The "google" store value selects the Android calls that appear in the log.
        PlayerPrefs.SetString("appstore", "google");
        Load("acc_mainMenuScene");
        Host.Tap("ExitGameButton");
        True(Logged("ChartboostAndroid.showInterstitial(GameOver)"));
        // After 1.8 the quit is not logged, and after 0.3 more (2.1 total) it is, which pins the
        // delay between 1.8 and 2.1.
        Host.Run(1.8f);
        False(Logged("Application.Quit()"));
        Host.Run(0.3f);
        True(Logged("Application.Quit()"));
        Host.Log.Clear();
        // Escape takes the same path as the exit button: after 2.1 the quit is logged again into
        // the cleared log.
        Host.Press(KeyCode.Escape);
        Host.Run(2.1f);
        True(Logged("Application.Quit()"));
    }

    [Fact]
    public void BetSliderSetsTheBetAndTheDoublePrize()
    {
        PlayerPrefs.SetInt("totalCash", 5000);
        Load("acc_BetScene");
        Equal("Your Coins : 5000", bet.totalCashText.text);
        // Holds at x = 150 + 500 * 2.5 / 6 ≈ 358.3. With 5000 coins the test expects a bet of 1000
        // and a prize of 2000, twice the bet.
        Host.Hold(new Vector3(150 + 500 * 2.5f / 6, 200), 0.1f);
        Host.Run(0.2f);
        Equal("1000", bet.betText.text);
        Equal("2000", bet.winPrizeText.text);
    }

    [Fact]
    public void BetPlayNeedsEnoughCoins()
    {
        PlayerPrefs.SetString("appstore", "google");
        Keep<FlurryPersistantObject>();
        Load("acc_BetScene");
        // No totalCash has been set yet, so play is refused. The no-money panel shows and is
        // hidden again after one time unit.
        Host.Tap("PlayGameButton");
        True(bet.noMoney.activeSelf);
        Host.Run(1);
        False(bet.noMoney.activeSelf);
        // With 10 coins the same tap logs the bet amount and loads the match scene.
        PlayerPrefs.SetInt("totalCash", 10);
        Host.Tap("PlayGameButton");
        True(Logged("FlurryAndroid.logEvent(BetAMount:10)"));
        InScene("acc_multiplayerOnline");
    }

    [Fact]
    public void BetSceneWithoutInternetAndItsOtherWaysOut()
    {
        Leads("acc_BetScene", "GetMoreCashButton", "acc_StoreScene");
        Leads("acc_BetScene", "MainMenuButton", "acc_mainMenuScene");
        Load("acc_BetScene");
        Host.Press(KeyCode.Escape);
        InScene("acc_mainMenuScene");
        Load("acc_BetScene");
        // Without internet, play shows the no-internet panel and stays in the bet scene. After 1.5
        // it returns to the main menu.
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Tap("PlayGameButton");
        True(bet.noInternet.activeSelf);
        InScene("acc_BetScene");
        Host.Run(1.5f);
        InScene("acc_mainMenuScene");
    }

    [Fact]
    public void MatchStartShowsTheTextsAndFindsAPlayer()
    {
        PlayerPrefs.SetInt("totalCash", 70);
        // On load the texts show these prefs, and numberOfTimesPlayed goes from unset to 1, so
        // each load of the match counts as one play.
        PlayerPrefs.SetInt("betAmount", 10);
        PlayerPrefs.SetInt("player2wins", 2);
        Load("acc_multiplayerOnline");
        True(match.PreGamePopUp.activeSelf && !match.PostGamePopUp.activeSelf);
        Equal("Player 2 Wins\n2", match.player2WinsText.text);
        Equal("Total Coins\n70", match.totalCashText.text);
        Equal("Bet Amount\n10", match.betAmountText.text);
        Equal(1, Pref("numberOfTimesPlayed"));
        Equal("Player 1 \n Tap Here", Text("PreGamePopUpText_Player1"));
        StartsWith("Finding A Match", Text("FindingAPlayer"));
        False(match.timer3DText.gameObject.activeSelf);
        // After 1 the finder reports the random opponent number it stored in Player2No. After 1
        // more that number heads the second player's score, the timer shows and the match-finding
        // sprite is hidden.
        Host.Run(1);
        var player = Pref("Player2No");
        Equal("Connected to Player no\n" + player, Text("FindingAPlayer"));
        Host.Run(1);
        Equal("player" + player + "\n0", match.player2ScoreText.text);
        True(match.timer3DText.gameObject.activeSelf);
        False(GameObject.Find("FindingAMatch").GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void PostGameButtons()
    {
        Store("google");
        PlayerPrefs.SetString("moreGamesPage_googlePlay", "more");
        PlayerPrefs.SetString("rateGameLink_googlePlay", "rate");
        Load("acc_multiplayerOnline");
        // Each button taps once in turn. The log must then hold the two pref links, the remove-ads
        // purchase and the promo store link.
        foreach (var button in new[] { "MoreGamesButton", "RateGameButton", "galaxyClash2Promo", "RemoveAdsButton" }) Host.Tap(button);
        True(Logged("Application.OpenURL(more)", "Application.OpenURL(rate)", "GoogleIAB.purchaseProduct(removeads)",
            "Application.OpenURL(market://details?id=google.telronia.com.game.plane.client)"));
        // PlayAgain destroys the match object, so the old reference evaluates to false through
        // Unity's object bool conversion.
        var before = match;
        Host.Tap("PlayAgainButton");
        False(before);
        // With the play count set to 5, the next PlayAgain goes to the rating scene instead.
        PlayerPrefs.SetInt("numberOfTimesPlayed", 5);
        Host.Tap("PlayAgainButton");
        InScene("acc_RatingScene");
        Leads("acc_multiplayerOnline", "RestartButton", "acc_mainMenuScene");
        Leads("acc_multiplayerOnline", "MainMenuButton", "acc_mainMenuScene");
        Load("acc_multiplayerOnline");
        Host.Press(KeyCode.Escape);
        InScene("acc_mainMenuScene");
    }

    [Fact]
    public void SceneryMovesLoopsAndChanges()
    {
        var cloud = Host.Prefab("cloud");
        cloud.AddComponent<CloudScript>();
        // The spawner at x 6 must place its clone with y between minY 1 and maxY 2.
        var clouds = At("clouds", 6, 0).AddComponent<CloudSpannerScript>();
        clouds.clouds = new[] { cloud };
        clouds.minY = 1;
        clouds.maxY = 2;
        // Starting just right of -6, this cloud must end between 2 and 6 after 2.1, so it is
        // expected to have wrapped back toward the right.
        var wrapping = At("wrapping", -5.99f, 0).AddComponent<CloudScript>();
        var bird = At("bird", -5.9f, 0).AddComponent<BirdsMoveScript>();
        bird.minSpeed = bird.maxSpeed = bird.minSize = bird.maxSize = 1;
        // The bird starts at -5.9, near its end position -6, and must end between 3 and 6. The
        // background starts at -9.95, near its end point -10, and must end between 0 and 20.
        bird.endPosition = -6;
        bird.startPosition = 6;
        var back = At("back", -9.95f, 0).AddComponent<BackGroundMoveScript>();
        back.endPoint = -10;
        back.startPoint = 20;
        var sprites = At("sprites", 0, 0);
        sprites.AddComponent<SpriteRenderer>();
        var changing = sprites.AddComponent<BackGroundChangingScript>();
        // Keeps the four assigned sprites so the check after the run can require the renderer to
        // show one of them.
        var four = new[] { changing.newSprite1 = new Sprite(), changing.newSprite2 = new Sprite(), changing.newSprite3 = new Sprite(), changing.newSprite4 = new Sprite() };
        var colour = At("colour", 0, 0);
        colour.AddComponent<SpriteRenderer>();
        colour.AddComponent<BackgroundColorChangingScript>();
        At("eyes", 0, 0).AddComponent<Animation>().gameObject.AddComponent<EyesScript>();
        // One run of 2.1 drives every behaviour at once. The colour must have moved off white, and
        // the eyes' animation must have been played.
        Host.Run(2.1f);
        InRange(GameObject.Find("cloud(Clone)").transform.position.y, 1, 2);
        InRange(wrapping.transform.position.x, 2, 6);
        InRange(bird.transform.position.x, 3, 6);
        InRange(back.transform.position.x, 0, 20);
        Contains(sprites.GetComponent<SpriteRenderer>().sprite, four);
        NotEqual(new Color(1, 1, 1), colour.GetComponent<Renderer>().material.color);
        True(Logged("Animation.Play() on eyes"));
    }

    [Fact]
    public void CoinsSlideArePickedUpAndJump()
    {
        new GameObject("MainGame").AddComponent<MainGame>();
        var player = At("player", 0, 0);
        player.tag = "Player";
        player.AddComponent<BoxCollider2D>().isTrigger = true;
        var coin = At("coin", 2, 0);
        coin.AddComponent<BoxCollider2D>();
        coin.AddComponent<SpriteRenderer>();
        coin.AddComponent<CoinScript>().particles_coin = Host.Prefab("particles");
        // Created inactive so minX and maxX are set before the script first runs on
        // SetActive(true). After 0.5 its x must have changed and lie within -0.5 to 0.5.
        var jumping = At("jumping", 0, 0, false);
        jumping.AddComponent<BoxCollider2D>();
        var jumper = jumping.AddComponent<CoinPrefabScript>();
        jumper.minX = -0.5f;
        jumper.maxX = 0.5f;
        jumping.SetActive(true);
        var placed = jumping.transform.position.x;
        // In the same 0.5 the coin at x 2 is picked up by the trigger-tagged player. That plays
        // the coin sound, spawns particles and disables the coin's collider and renderer.
        Host.Run(0.5f);
        NotEqual(placed, jumping.transform.position.x);
        InRange(jumping.transform.position.x, -0.5f, 0.5f);
        True(Logged("AudioSource.PlayOneShot(coinSound)") && GameObject.Find("particles(Clone)"));
        False(coin.GetComponent<Collider2D>().enabled || coin.GetComponent<Renderer>().enabled);
        // By 6.1 in total the hidden coin has been destroyed.
        Host.Run(5.6f);
        False(coin);
    }

    [Fact]
    public void MultiplierTextShowsTheScoreAtTheShotAndThePopUpTheHint()
    {
        At("shot", 3, 2).tag = "Shot";
        var multiplier = new GameObject("multiplier");
        multiplier.AddComponent<TextMesh>();
        multiplier.AddComponent<MultiplierTextScript>();
        new GameObject("hint").AddComponent<TextMesh>().gameObject.AddComponent<PreGamePopUpText>();
        // One frame first lets the scripts start before the message is sent.
        Host.Frame();
        // The score 5 shows as "+5" at the shot's x of 3. By 0.8 later the text is empty, and the
        // hint has its fixed tap prompt.
        multiplier.BroadcastMessage("UpdateMultiplier", 5);
        Equal("+5", Text("multiplier"));
        Equal(3, multiplier.transform.position.x);
        Host.Run(0.8f);
        Equal("", Text("multiplier"));
        Equal("tap on Screen to jump", Text("hint"));
    }

    [Fact]
    public void CleanUpScriptsRemoveTheirObjects()
    {
        var sound = new GameObject("sound");
        sound.AddComponent<AudioSource>().clip = Clip("boom");
        sound.AddComponent<AudioDestroy>();
        var particles = new GameObject("particles");
        particles.AddComponent<ParicleDestroyScript>().destroyTime = 0.5f;
        var kept = new GameObject("kept");
        kept.AddComponent<DontDestoryObjectBetweenLevels>();
        var animated = new GameObject("animated");
        var withIt = new GameObject("withIt");
        animated.AddComponent<removeAnim>().destroyWithMe = withIt;
        // At 0.6 the particles, with destroyTime 0.5, are gone while the sound object remains. By
        // 1.1 the sound object is gone too.
        Host.Run(0.6f);
        False(particles);
        True(sound);
        Host.Run(0.5f);
        False(sound);
        // removeAtEnd destroys the animated object and destroyWithMe. Destroy takes effect at the
        // end of a frame, hence the Frame call before the check.
        animated.BroadcastMessage("removeAtEnd");
        Host.Frame();
        False(animated || withIt);
        // Only the object marked to survive level loads still exists after loading another scene.
        Load("anywhere");
        True(kept);
    }

    [Fact]
    public void StoreButtonsBuyRemoveAdsAndRestoreThroughTheStore()
    {
        Store("google");
        Load("acc_mainMenuScene");
        Host.Tap("RemoveAdsButton");
        True(Logged("GoogleIAB.purchaseProduct(removeads)"));
        // Without Pays the purchase is requested but nothing is recorded. With it the pref becomes
        // 1 and the banner is destroyed. Restore sets the pref back to 1 after it is cleared.
        Equal(0, Pref("playerMadeAPurchase"));
        Prime31.Store.Pays = true;
        Host.Tap("RemoveAdsButton");
        Equal(1, Pref("playerMadeAPurchase"));
        True(Logged("AdMobAndroid.destroyBanner()"));
        PlayerPrefs.SetInt("playerMadeAPurchase", 0);
        Host.Tap("RestorePurchasesButton");
        Equal(1, Pref("playerMadeAPurchase"));
    }

    [Fact]
    public void MatchEndShowsTheWinnerAndSettlesTheBet()
    {
        PlayerPrefs.SetString("appstore", "google");
        PlayerPrefs.SetInt("totalCash", 500);
        PlayerPrefs.SetInt("betAmount", 100);
        // If numberOfTimesPlayed starts unset, the first load makes it 1, below 2, so the rate
        // button stays hidden. The second load makes it 2 and shows the button.
        PlayerPrefs.SetInt("numberOfTimesNeededToPlayForRateGameToAppear", 2);
        Load("acc_multiplayerOnline");
        // Player 1 wins with 500 coins and a bet of 100, so the coins go to 600 and "+100" is
        // shown. Both joysticks are switched off at once. The post-game popup appears by 1.4 in
        // total.
        match.gameObject.BroadcastMessage("GameOver", "Player1");
        False(match.joystick1.activeSelf || match.joystick2.activeSelf);
        Host.Run(1.1f);
        True(Logged("ChartboostAndroid.showInterstitial(GameOver)"));
        Equal("Player 1 Wins\nCongrats", match.whoWinsText.text);
        Equal(1, Pref("player1wins"));
        Equal(600, Pref("totalCash"));
        Equal("+100", match.cashGainedOrLost.text);
        Equal("Total Coins\n600", match.totalCashText.text);
        Equal("Total Coins\n600", match.totalCashText1.text);
        False(match.rateGameButton.activeSelf);
        Host.Run(0.3f);
        True(match.PostGamePopUp.activeSelf && !match.YourScorePopUp.activeSelf);
        Load("acc_multiplayerOnline");
        // After reloading, Player 2 wins and the same 100 is taken, so the coins go from 600 back
        // to 500 and "-100" is shown.
        match.gameObject.BroadcastMessage("GameOver", "Player2");
        Host.Run(0.4f);
        Equal("Player 2 Wins\nCongrats", match.whoWinsText.text);
        Equal(500, Pref("totalCash"));
        Equal("-100", match.cashGainedOrLost.text);
        True(match.rateGameButton.activeSelf);
    }

    [Fact]
    public void LostInternetAtMatchStartGoesBackToTheMainMenu()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Load("acc_multiplayerOnline");
        True(match.internetConnLost.activeSelf);
        // Without internet at load, the connection-lost panel shows and the game returns to the
        // main menu after 2.
        Host.Run(2);
        InScene("acc_mainMenuScene");
    }
    [Fact]
    public void GrassSpannerSpawnsGrassThatMovesRightAndIsRemovedPastEleven()
    {
        var grass = Host.Prefab("grass");
        grass.AddComponent<BackGrassScript>();
        var spanner = At("BackGrassSpanner", 8, -3).AddComponent<GrassSpannerScript>();
        spanner.grass = new[] { grass };
        spanner.moveSpeed = 0.5f;
        // With moveSpeed 0.5, the clone stands at x 8.5, 0.5 right of the spanner at (8, -3),
        // after 1.04. By 0.2 later it has been removed.
        Host.Run(1.04f);
        var spawned = GameObject.Find("grass(Clone)");
        Equal(new Vector2(8.5f, -3), (Vector2)spawned.transform.position);
        Host.Run(0.2f);
        False(spawned);
    }
}
