// The start: plays Unity's part (the host) for the main menu, the online match and a car level,
// on the engine stand-in in stubs/. It prints the scene's texts at each step; the stand-ins' log
// lines show the ads, analytics, store and car game calls.
// Usage: dotnet run --project example [google|amazon|noAds|...]
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Every TextMesh made by Text lands here, so that Show can print the scene's visible texts at each
// step.
var texts = new List<TextMesh>();
// The first command-line argument becomes the "appstore" preference the scripts read; with no
// argument it is "google".
PlayerPrefs.SetString("appstore", args.Length > 0 ? args[0] : "google");

// The objects every scene keeps.
var camera = Keep("Main Camera");
// Camera.main finds the camera by this tag, and Tap and MyButton both go through Camera.main. At z
// -10 the tap ray starts in front of the buttons at z 0, and GetRayIntersection only keeps
// colliders at or beyond the ray's z.
camera.tag = "MainCamera";
camera.transform.position = new Vector3(0, 0, -10);
camera.AddComponent<Camera>();
var soundsObject = Keep("Sounds");
soundsObject.AddComponent<AudioSource>();
var sounds = soundsObject.AddComponent<Sounds>();
// A clip's length sets how long AudioSource.isPlaying stays true after Play: 0.2 s is 10 frames of
// 0.02 s.
sounds.touchSound = new AudioClip { name = "touchSound", length = 0.2f };
sounds.coinSound = new AudioClip { name = "coinSound", length = 0.5f };
Keep("FlurryPersistantObject").AddComponent<FlurryPersistantObject>();
Keep("ChartboostPersistentObject").AddComponent<ChartboostPersistentObject>();
Keep("ApplovinPersistentObject").AddComponent<ApplovinPersistentObject>();
var admob = Keep("AdmobPersistentObject").AddComponent<AdmobPersistentObject>();
// The debug text is made a child of the admob object, so it goes wherever that object goes.
admob.debugText = new GameObject("admobDebugText").AddComponent<TextMesh>();
admob.debugText.transform.parent = admob.transform;
Keep("AmazonAdsPersistentObject").AddComponent<AmazonAdsPersistentObject>();
var iap = Keep("IAPPersistentObject").AddComponent<IAPPersistentObject>();
// Both stores share one array of the same three product ids.
iap.googleIABProductIDs = iap.amazonProductIDs = new[] { "removeads", "5000wrongwaydodge", "50000wrongwaydodge" };
Keep("CheckInternetConnection").AddComponent<CheckInternetConnection>();

// Scenes are registered in order, so LoadLevel by index maps 0 to the menu, 1 to the online match
// and 2 to the car level.
Host.Scene("acc_mainMenuScene", () =>
{
    var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
    // Positions are world units. The camera sits at (0, 0) with half height 5 on an 800 x 480
    // screen, giving a half width of 5 * 800 / 480, about 8.33. Every x used here lies inside
    // that.
    menu.totalCashText = Text("totalCashText", 0, 3);
    Button("PlayGameButton", -6, 0);
    Button("2PlayGameButton", -3, 0);
    Button("BuyPropertiesButton", 0, 0);
    menu.restorePurchasesButton = Button("RestorePurchasesButton", 3, 0);
    menu.removeAdsButton = Button("RemoveAdsButton", 6, 0);
    // Tap turns this point into screen y = (-3 / 5 + 1) / 2 * 480 = 96.
    menu.exitGameButton = Button("ExitGameButton", 0, -3);
});

Host.Scene("acc_multiplayerOnline", () =>
{
    var match = new GameObject("MainGame_Multiplayer").AddComponent<MainGame_Multiplayer>();
    match.player1ScoreText = Text("player1ScoreText", -6, 4);
    match.player2ScoreText = Text("player2ScoreText", 6, 4);
    match.player1WinsText = Text("player1WinsText", -6, 3);
    match.player2WinsText = Text("player2WinsText", 6, 3);
    match.totalCashText = Text("totalCashText", -6, 2);
    match.totalCashText1 = Text("totalCashText1", 6, 2);
    match.betAmountText = Text("betAmountText", 0, 4);
    match.timer3DText = Text("timer3DText", 0, 3);
    match.PreGamePopUp = new GameObject("PreGamePopUp");
    // Parenting puts both texts under PreGamePopUp, so turning it off hides them and Show skips
    // them.
    Text("PreGamePopUpText_Player1", -4, 0).gameObject.AddComponent<PreGamePopUpText_Player1>().transform.parent = match.PreGamePopUp.transform;
    Text("PreGamePopUpText_Player2", 4, 0).gameObject.AddComponent<PreGamePopUpText_Player2>().transform.parent = match.PreGamePopUp.transform;
    match.YourScorePopUp = new GameObject("YourScorePopUp");
    match.whoWinsText = Text("whoWinsText", 0, 1);
    match.cashGainedOrLost = Text("cashGainedOrLost", 0, 0);
    // The chained assignment puts both texts under YourScorePopUp.
    match.whoWinsText.transform.parent = match.cashGainedOrLost.transform.parent = match.YourScorePopUp.transform;
    match.PostGamePopUp = new GameObject("PostGamePopUp");
    // x += 2 runs before each button is placed, so the seven buttons sit at x -4, -2, 0, 2, 4, 6
    // and 8. Even 8 is still inside the half width of about 8.33.
    var x = -6;
    foreach (var name in new[] { "PlayAgainButton", "RestartButton", "MainMenuButton", "MoreGamesButton", "RateGameButton", "RemoveAdsButton", "galaxyClash2Promo" })
        Button(name, x += 2, -2).transform.parent = match.PostGamePopUp.transform;
    // Find runs while the scene is being built and picks up the button the loop has just made.
    match.rateGameButton = GameObject.Find("RateGameButton");
    match.internetConnLost = new GameObject("internetConnLost");
    match.joystick1 = new GameObject("joystick1");
    match.joystick2 = new GameObject("joystick2");
    new GameObject("FindingAMatch").AddComponent<SpriteRenderer>();
    var finding = Text("FindingAPlayer", 0, 1).gameObject.AddComponent<FindingAPlayer>();
    finding.minTime = 1;
    finding.maxTime = 3;
    finding.timerGO = match.timer3DText.gameObject;
});

// The car game's level (002), which the menu's Play button loads.
LevelManager level = null;
CarControl car = null;
Host.Scene("acc_mainGameScene", () =>
{
    var managerObject = new GameObject("Manager");
    managerObject.transform.position = new Vector3(-11, 0, 0);
    var manager = managerObject.AddComponent<CarManager>();
    level = managerObject.AddComponent<LevelManager>();
    manager.generalSpeed = 3;
    // Prefab objects are taken out of the scene list, so they get no frame messages and only serve
    // as templates.
    manager.enemies = new[] { Host.Prefab("enemyCar"), Host.Prefab("enemyCarBurned") };
    foreach (var enemy in manager.enemies)
    {
        // In the stub engine every collider is a 1 x 1 box, so this edge collider overlaps like
        // one.
        enemy.AddComponent<EdgeCollider2D>();
        var script = enemy.AddComponent<EnemyScript>();
        // "enemyCarBurned" gives true and "enemyCar" gives false. Touching a burned enemy calls
        // the car's death, and touching a fresh one calls throwGift.
        script.isBurned = enemy.name.EndsWith("Burned");
        script.giftPlace = Host.Prefab("giftPlace");
        // The gift place becomes the enemy's child, half a unit above it.
        script.giftPlace.transform.parent = enemy.transform;
        script.giftPlace.transform.localPosition = new Vector3(0, 0.5f, 0);
    }
    manager.bonus = Host.Prefab("Bonus");
    // A Rigidbody2D makes Host move the bonus by its velocity each frame. The box collider lets it
    // take part in trigger checks.
    manager.bonus.AddComponent<Rigidbody2D>();
    manager.bonus.AddComponent<BoxCollider2D>();
    manager.bonus.AddComponent<BonusScript>();
    manager.levelGoalUI = new GameObject("levelGoalUI");
    manager.infiniteObj = new GameObject("infiniteObj");
    level.tuto = new GameObject("tuto");
    // These objects start inactive, so their behaviours receive no messages until something turns
    // them on.
    manager.levelGoalUI.SetActive(false);
    manager.infiniteObj.SetActive(false);
    level.tuto.SetActive(false);
    level.roadMat = new GameObject("road");
    level.roadMat.AddComponent<Renderer>();
    // This adds four road textures, named road0 to road3.
    for (var i = 0; i < 4; i++) level.roadText.Add(new Texture { name = "road" + i });
    level.objToDelete.Add(new GameObject("levelsMenu"));
    // EnemyScript only reacts to colliders tagged "Player".
    var carObject = new GameObject("Car") { tag = "Player" };
    // Host only reports overlaps where at least one collider is a trigger. The enemies' colliders
    // are not triggers, so this flag is what makes contact with them fire.
    carObject.AddComponent<BoxCollider2D>().isTrigger = true;
    carObject.AddComponent<AudioSource>();
    car = carObject.AddComponent<CarControl>();
    car.manager = manager;
    car.cam = Camera.main;
    car.maxMoveSpeed = 5;
    car.upSpike = new GameObject("upSpike");
    car.downSpike = new GameObject("downSpike");
    car.shadow = new GameObject("shadow");
    car.santa = new GameObject("santa");
    car.santa.AddComponent<SpriteRenderer>();
    car.santa.AddComponent<Animator>();
    car.explode = Host.Prefab("explode");
    car.scorePoints = Host.Prefab("scorePoints");
    car.bonusPoints = Host.Prefab("bonusPoints");
    car.gift = Host.Prefab("gift");
    car.gift.AddComponent<SpriteRenderer>();
    var gift = car.gift.AddComponent<giftScript>();
    gift.speed = 10;
    gift.spriteList.Add(new Sprite { name = "gift" });
    car.explosion = new AudioClip { name = "explosion", length = 1 };
    car.bonus = new AudioClip { name = "bonus", length = 0.5f };
    car.hoho1 = new AudioClip { name = "hoho1", length = 1 };
    car.hoho2 = new AudioClip { name = "hoho2", length = 1 };
    car.swoosh = new AudioClip { name = "swoosh", length = 0.5f };
});

// LoadLevel only records the name; the scene is built at the end of the next frame, inside Run.
Application.LoadLevel("acc_mainMenuScene");
// 1.1 s at 0.02 s a frame is 55 frames.
Host.Run(1.1f);
Show("main menu");
// Tap gives one frame with the button down, then one frame with it released, which is the frame
// MyButton reacts to.
Host.Tap("2PlayGameButton");
Host.Frame();
Show("finding a match");
while (PlayerPrefs.GetInt("Player2No") == 0) Host.Frame();
Show("match found");
Host.Run(1);
Show("match on");
// Sending GameOver straight to the match object ends the match with player 1 as winner.
GameObject.Find("MainGame_Multiplayer").BroadcastMessage("GameOver", "Player1");
Host.Run(0.5f);
Show("match over, player 1 won");
Host.Run(1);
Host.Tap("MainMenuButton");
Host.Run(1.1f);
Show("main menu");
Host.Tap("PlayGameButton");
// This relies on the Play tap having already loaded acc_mainGameScene, which is what assigns level
// and car.
level.startLevel(1);
// Screen point (520, 240) maps to world x = (520 / 800 * 2 - 1) * 8.33, about 2.5, and y 0, held
// for 25 frames.
Host.Hold(new Vector3(520, 240), 0.5f);
// The cap is 3000 frames, 60 s of game time at time scale 1, in case the car never dies.
for (var frames = 0; frames < 3000 && !car.isDead; frames++) Host.Frame();
Console.WriteLine("== car died: score " + car.manager.score + ", coins " + car.manager.nextCoins + ", totalCash " + PlayerPrefs.GetInt("totalCash"));

// Each of these objects gets DontDestoryObjectBetweenLevels.
GameObject Keep(string name)
{
    var go = new GameObject(name);
    go.AddComponent<DontDestoryObjectBetweenLevels>();
    return go;
}

TextMesh Text(string name, float x, float y)
{
    var go = new GameObject(name);
    go.transform.position = new Vector3(x, y, 0);
    // Last() is the TextMesh that was just added.
    texts.Add(go.AddComponent<TextMesh>());
    return texts.Last();
}

GameObject Button(string name, float x, float y)
{
    var go = new GameObject(name);
    go.transform.position = new Vector3(x, y, 0);
    // A default 1 x 1 box at the button's position is what the tap ray finds.
    go.AddComponent<BoxCollider2D>();
    return go;
}

void Show(string step)
{
    Console.WriteLine("== " + step);
    // A destroyed text tests false, and inactive or empty texts are skipped too.
    foreach (var text in texts.Where(t => t && t.gameObject.activeInHierarchy && t.text != ""))
        Console.WriteLine("   " + text.name + ": " + text.text.Replace("\n", " / "));
}
