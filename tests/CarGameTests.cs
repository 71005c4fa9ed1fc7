/*
 * Drives the car game through Host. Road builds the road scene with the manager at x = -11,
 * holding CarManager and LevelManager and their prefabs, and the car at the origin tagged Player,
 * then loads it. Enemy and Bonus place extra objects, with each enemy parented to the manager as a
 * spawned one is. Each test then runs time and checks scores, clones, saved cash and log lines.
 * The Everyplay test builds its own buttons, each with a collider for MyButton, and taps them by
 * name.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

// 002: the Christmas car game.
public class CarGameTests : GameTest
{
    CarManager manager;
    LevelManager level;
    CarControl car;

    // The road scene: the manager (CarManager, LevelManager) at the left, the car at the origin.
    void Road()
    {
        // The builder runs on each load, which is why manager, level and car point at new objects
        // after a reload.
        Host.Scene("road", () =>
        {
            var go = At("Manager", -11, 0);
            manager = go.AddComponent<CarManager>();
            level = go.AddComponent<LevelManager>();
            manager.enemies = new[] { Host.Prefab("enemyCar") };
            // spawnEnemy reads this EnemyScript off each clone to set its speed.
            manager.enemies[0].AddComponent<EnemyScript>();
            manager.bonus = Host.Prefab("Bonus");
            manager.bonus.AddComponent<Rigidbody2D>();
            manager.bonus.AddComponent<BonusScript>();
            manager.levelGoalUI = At("levelGoal", 0, 4, false);
            manager.infiniteObj = At("infinite", 0, 4, false);
            level.roadMat = At("road", 0, 0);
            level.roadMat.AddComponent<Renderer>();
            level.tuto = At("tuto", 0, 4, false);
            level.objToDelete.Add(At("menu", 0, 4));
            for (var i = 0; i < 4; i++) level.roadText.Add(new Texture { name = "road" + i });
            var carObject = At("Car", 0, 0);
            carObject.tag = "Player";
            carObject.AddComponent<AudioSource>();
            carObject.AddComponent<BoxCollider2D>().isTrigger = true;
            car = carObject.AddComponent<CarControl>();
            car.manager = manager;
            car.cam = Camera.main;
            car.maxMoveSpeed = 4;
            car.gift = Host.Prefab("gift");
            car.gift.AddComponent<SpriteRenderer>();
            var gift = car.gift.AddComponent<giftScript>();
            gift.speed = 10;
            gift.spriteList.Add(new Sprite());
            // Wire fills the car's null GameObject, AudioClip and TextMesh fields with objects
            // named after the fields, which is why log lines read PlayOneShot(swoosh) and "on
            // santa".
            Wire(car).santa.AddComponent<SpriteRenderer>();
            car.santa.AddComponent<Animator>();
        });
        Load("road");
    }

    EnemyScript Enemy(float x, float y, float speed)
    {
        var go = At("enemyCar", x, y);
        go.transform.parent = manager.transform;
        go.AddComponent<EdgeCollider2D>();
        var enemy = go.AddComponent<EnemyScript>();
        enemy.speed = speed;
        // The gift place sits half a unit above the enemy and, as a child, moves with it.
        enemy.giftPlace = At("giftPlace", x, y + 0.5f);
        enemy.giftPlace.transform.parent = go.transform;
        return enemy;
    }

    GameObject Bonus(float x, float y)
    {
        var go = At("Bonus", x, y);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<BonusScript>().speed = 3;
        return go;
    }

    [Fact]
    public void StartLevelSetsUpTheLevelAndTheGameSpawnsEnemiesAndBonuses()
    {
        Road();
        manager.generalSpeed = 1;
        level.startLevel(3);
        True(level.tuto.activeSelf && manager.levelGoalUI.activeSelf && manager.isLeveling);
        Equal(3, manager.level);
        Contains(level.roadMat.GetComponent<Renderer>().material.mainTexture.name, new[] { "road2", "road3" });
        False(level.objToDelete[0].activeSelf);
        // Spawns need isGame, so the level start has turned it on; by 5.1 s the first child is an
        // enemy with generalSpeed 1 and a height in the road range, and the bonus, first due at 5
        // s, is out too.
        Host.Run(5.1f);
        var enemy = manager.transform.Cast<Transform>().First().GetComponent<EnemyScript>();
        Equal(1, enemy.speed);
        InRange(enemy.transform.position.y, -2.8f, 3f);
        var bonus = GameObject.Find("Bonus(Clone)").GetComponent<BonusScript>();
        Same(manager, bonus.manager);
        // The bonus has no parent, so clearDeer does not take it for one of the manager's enemy
        // children.
        Null(bonus.transform.parent);
    }

    [Fact]
    public void StartLevelInfiniteZeroAndPastFifteen()
    {
        Road();
        // Level -1 is the infinite mode: the infinite object is on, with no level goal and no
        // levelling, while level 0 still counts as a level.
        level.startLevel(-1);
        True(manager.infiniteObj.activeSelf && level.tuto.activeSelf);
        False(manager.isLeveling || manager.levelGoalUI.activeSelf);
        level.startLevel(0);
        True(manager.levelGoalUI.activeSelf && manager.isLeveling);
        var before = manager;
        level.startLevel(16);
        Host.Frame();
        // By the next frame level 16 has replaced the manager; the destroyed one reads false under
        // Unity's null rule.
        False(before);
        True(manager);
    }

    [Fact]
    public void CarFollowsTheHeldTouchInsideTheRoadAndSpaceRestarts()
    {
        Road();
        Host.Hold(new Vector3(600, 460), 0.5f);
        InRange(car.transform.position.x, 1.5f, 2.5f);
        Equal(0, car.transform.position.y);
        Host.Hold(new Vector3(400, 300), 1);
        Equal(1.25f, car.transform.position.y, 2);
        var before = car;
        Host.Press(KeyCode.Space);
        // Space reloads the scene: the old car is destroyed and a newly wired one takes its place.
        False(before);
        True(car);
    }

    [Fact]
    public void TouchingAFreshEnemyThrowsAGiftThatSendsItFlying()
    {
        Road();
        var enemy = Enemy(-2, 0, 5);
        // Moving right at 5, the enemy covers 1.5 units in 0.3 s and reaches the car; being
        // neither burned nor done, it gets a gift, is marked done and scores 50 with a scorePoints
        // popup.
        Host.Run(0.3f);
        True(enemy.isDone);
        Equal(50, manager.score);
        True(GameObject.Find("scorePoints(Clone)"));
        True(Logged("Animator.SetTrigger(throw) on santa", "AudioSource.PlayOneShot(swoosh)"));
        Host.Run(1);
        True(enemy.isFly && enemy.gift);
        // A flying enemy also climbs at the absolute speed, 5 units a second here, so within the
        // second its y passes 1.
        True(enemy.transform.position.y > 1);
    }

    [Fact]
    public void WhileLevellingAGiftScoresOne()
    {
        Road();
        manager.isLeveling = true;
        Enemy(-2, 0, 5);
        Host.Run(0.3f);
        // While levelling, the same hit scores 1 and spawns no popup.
        Equal(1, manager.score);
        False(GameObject.Find("scorePoints(Clone)"));
    }

    [Fact]
    public void PickingUpABonusScoresTwentyAndAMissedBonusLeavesPastTen()
    {
        Road();
        var bonus = Bonus(-2, 0);
        var missed = Bonus(9, 4);
        Host.Run(0.5f);
        False(bonus);
        Equal(20, manager.score);
        Equal(20, manager.nextCoins);
        True(Logged("AudioSource.PlayOneShot(bonus)") && GameObject.Find("bonusPoints(Clone)"));
        // The bonus in the car's path is taken for 20 score and 20 coins, with sound and popup,
        // and the far one at 9, 4 is gone by 0.5 s.
        False(missed);
    }

    [Fact]
    public void TouchingABurnedEnemyKillsTheCarAndBanksTheRunsCoinsOnce()
    {
        Road();
        manager.isGame = true;
        manager.nextCoins = 70;
        PlayerPrefs.SetInt("totalCash", 100);
        var burned = Enemy(-2, 0, 5);
        burned.isBurned = true;
        var fresh = Enemy(-8, 3, 1);
        // Coins are banked only in CarManager.Update once callOver is set, so the death sets it;
        // 100 saved plus 70 run coins give 170.
        Host.Run(0.5f);
        True(car.isDead && GameObject.Find("explode(Clone)"));
        False(manager.isGame || car.upSpike.activeSelf || car.downSpike.activeSelf || car.shadow.activeSelf);
        True(Logged("AudioSource.PlayOneShot(explosion)"));
        Equal(170, Pref("totalCash"));
        True(burned.speed < 0 && fresh.isFly);
        Host.Run(0.5f);
        // Another half second leaves 170 because coinsAdded stays set, while the dead car rises
        // and tilts.
        Equal(170, Pref("totalCash"));
        True(car.transform.position.y > 0 && car.transform.eulerAngles.z > 0);
    }

    EveryPlayButtons Button(string name, float x, GameObject panel)
    {
        var go = At(name, x, 0);
        // Panel buttons sit under the panel, so hiding it hides them.
        go.transform.parent = panel?.transform;
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<MyButton>();
        return go.AddComponent<EveryPlayButtons>();
    }

    [Fact]
    public void EveryplayButtonsToggleThePanelAndDriveTheRecorder()
    {
        var panel = At("panel", 0, 0);
        var main = Button("everyplay", -6, null);
        main.isParent = true;
        main.everyplayContent = panel;
        main.on = new Sprite();
        main.off = new Sprite();
        var record = Button("record", -3, panel);
        var stop = Button("stop", -1, panel);
        record.isRecord = stop.isStop = true;
        record.stopButton = stop.gameObject;
        stop.recordButton = record.gameObject;
        // Only one of record and stop is active at a time, and stop starts hidden.
        stop.gameObject.SetActive(false);
        Button("replay", 1, panel).isReplay = true;
        Button("share", 3, panel).isShare = true;
        Button("profile", 5, panel).isProfile = true;
        // The panel starts hidden; the first tap on the main button opens it and shows the off
        // sprite, and the second closes it and shows the on sprite.
        panel.SetActive(false);
        Host.Frame();
        Host.Tap("everyplay");
        True(panel.activeSelf);
        Same(main.off, main.GetComponent<SpriteRenderer>().sprite);
        Host.Tap("record");
        True(Logged("Everyplay.StartRecording()") && stop.gameObject.activeSelf && !record.gameObject.activeSelf);
        Host.Tap("stop");
        True(Logged("Everyplay.StopRecording()") && record.gameObject.activeSelf && !stop.gameObject.activeSelf);
        foreach (var button in new[] { "replay", "share", "profile" }) Host.Tap(button);
        True(Logged("Everyplay.PlayLastRecording()", "Everyplay.ShowSharingModal()", "Everyplay.Show()"));
        Host.Tap("everyplay");
        False(panel.activeSelf);
        Same(main.on, main.GetComponent<SpriteRenderer>().sprite);
    }
}
