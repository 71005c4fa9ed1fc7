using System.Linq;
using UnityEngine;
using Xunit;

// 002: the Christmas car game.
public class CarGameTests : GameTest
{
    CarManager manager;
    LevelManager level;
    CarControl car;

    // The road scene: the manager (CarManager, LevelManager) at the left, the car at the origin.
    void Road()
    {
        Host.Scene("road", () =>
        {
            var go = At("Manager", -11, 0);
            manager = go.AddComponent<CarManager>();
            level = go.AddComponent<LevelManager>();
            manager.enemies = new[] { Host.Prefab("enemyCar") };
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
            car.santa = At("santa", 0, 0);
            car.santa.AddComponent<SpriteRenderer>();
            car.santa.AddComponent<Animator>();
            car.upSpike = At("upSpike", 0, 1);
            car.downSpike = At("downSpike", 0, -1);
            car.shadow = At("shadow", 0, -1);
            car.explode = Host.Prefab("explode");
            car.scorePoints = Host.Prefab("scorePoints");
            car.bonusPoints = Host.Prefab("bonusPoints");
            car.gift = Host.Prefab("gift");
            car.gift.AddComponent<SpriteRenderer>();
            var gift = car.gift.AddComponent<giftScript>();
            gift.speed = 10;
            gift.spriteList.Add(new Sprite());
            car.swoosh = Clip("swoosh");
            car.bonus = Clip("bonus");
            car.explosion = Clip("explosion");
        });
        Application.LoadLevel("road");
        Host.Frame();
        Host.Frame();
    }

    EnemyScript Enemy(float x, float y, float speed)
    {
        var go = At("enemyCar", x, y);
        go.transform.parent = manager.transform;
        go.AddComponent<EdgeCollider2D>();
        var enemy = go.AddComponent<EnemyScript>();
        enemy.speed = speed;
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
        Assert.True(level.tuto.activeSelf && manager.levelGoalUI.activeSelf && manager.isLeveling);
        Assert.Equal(3, manager.level);
        Assert.Contains(level.roadMat.renderer.material.mainTexture.name, new[] { "road2", "road3" });
        Assert.False(level.objToDelete[0].activeSelf);
        Host.Run(5.1f);
        var enemy = manager.transform.Cast<Transform>().First().GetComponent<EnemyScript>();
        Assert.Equal(1, enemy.speed);
        Assert.InRange(enemy.transform.position.y, -2.8f, 3f);
        var bonus = GameObject.Find("Bonus(Clone)").GetComponent<BonusScript>();
        Assert.Same(manager, bonus.manager);
        Assert.Null(bonus.transform.parent);
    }

    [Fact]
    public void StartLevelInfiniteZeroAndPastFifteen()
    {
        Road();
        level.startLevel(-1);
        Assert.True(manager.infiniteObj.activeSelf && level.tuto.activeSelf);
        Assert.False(manager.isLeveling || manager.levelGoalUI.activeSelf);
        level.startLevel(0);
        Assert.True(manager.levelGoalUI.activeSelf && manager.isLeveling);
        var before = manager;
        level.startLevel(16);
        Host.Frame();
        Assert.False(before);
        Assert.True(manager);
    }

    [Fact]
    public void CarFollowsTheHeldTouchInsideTheRoadAndSpaceRestarts()
    {
        Road();
        Host.Hold(new Vector3(600, 460), 0.5f);
        Assert.InRange(car.transform.position.x, 1.5f, 2.5f);
        Assert.Equal(0, car.transform.position.y);
        Host.Hold(new Vector3(400, 300), 1);
        Assert.Equal(1.25f, car.transform.position.y, 2);
        var before = car;
        Host.Press(KeyCode.Space);
        Assert.False(before);
        Assert.True(car);
    }

    [Fact]
    public void TouchingAFreshEnemyThrowsAGiftThatSendsItFlying()
    {
        Road();
        var enemy = Enemy(-2, 0, 5);
        Host.Run(0.3f);
        Assert.True(enemy.isDone);
        Assert.Equal(50, manager.score);
        Assert.True(GameObject.Find("scorePoints(Clone)"));
        Assert.True(Logged("Animator.SetTrigger(throw) on santa") && Logged("AudioSource.PlayOneShot(swoosh)"));
        Host.Run(1);
        Assert.True(enemy.isFly && enemy.gift);
        Assert.True(enemy.transform.position.y > 1);
    }

    [Fact]
    public void WhileLevellingAGiftScoresOneAndADoneEnemyKills()
    {
        Road();
        manager.isGame = manager.isLeveling = true;
        Enemy(-2, 0, 5);
        Host.Run(0.3f);
        Assert.Equal(1, manager.score);
        Assert.False(GameObject.Find("scorePoints(Clone)"));
        Assert.False(car.isDead);
        Enemy(-2, 0, 5).isDone = true;
        Host.Run(0.3f);
        Assert.True(car.isDead);
    }

    [Fact]
    public void PickingUpABonusScoresTwentyAndAMissedBonusLeavesPastTen()
    {
        Road();
        var bonus = Bonus(-2, 0);
        var missed = Bonus(9, 4);
        Host.Run(0.5f);
        Assert.False(bonus);
        Assert.Equal(20, manager.score);
        Assert.Equal(20, manager.nextCoins);
        Assert.True(Logged("AudioSource.PlayOneShot(bonus)") && GameObject.Find("bonusPoints(Clone)"));
        Assert.False(missed);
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
        Host.Run(0.5f);
        Assert.True(car.isDead && GameObject.Find("explode(Clone)"));
        Assert.False(manager.isGame || car.upSpike.activeSelf || car.downSpike.activeSelf || car.shadow.activeSelf);
        Assert.True(Logged("AudioSource.PlayOneShot(explosion)"));
        Assert.Equal(170, PlayerPrefs.GetInt("totalCash"));
        Assert.True(burned.speed < 0 && fresh.isFly);
        Host.Run(0.5f);
        Assert.Equal(170, PlayerPrefs.GetInt("totalCash"));
        Assert.True(car.transform.position.y > 0 && car.transform.eulerAngles.z > 0);
    }

    EveryPlayButtons Button(string name, float x, GameObject panel)
    {
        var go = At(name, x, 0);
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
        stop.gameObject.SetActive(false);
        Button("replay", 1, panel).isReplay = true;
        Button("share", 3, panel).isShare = true;
        Button("profile", 5, panel).isProfile = true;
        panel.SetActive(false);
        Host.Frame();
        Host.Tap("everyplay");
        Assert.True(panel.activeSelf);
        Assert.Same(main.off, main.GetComponent<SpriteRenderer>().sprite);
        Host.Tap("record");
        Assert.True(Logged("Everyplay.StartRecording()") && stop.gameObject.activeSelf && !record.gameObject.activeSelf);
        Host.Tap("stop");
        Assert.True(Logged("Everyplay.StopRecording()") && record.gameObject.activeSelf && !stop.gameObject.activeSelf);
        Host.Tap("replay");
        Host.Tap("share");
        Host.Tap("profile");
        Assert.True(Logged("Everyplay.PlayLastRecording()") && Logged("Everyplay.ShowSharingModal()") && Logged("Everyplay.Show()"));
        Host.Tap("everyplay");
        Assert.False(panel.activeSelf);
        Assert.Same(main.on, main.GetComponent<SpriteRenderer>().sprite);
    }
}
