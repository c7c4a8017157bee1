// One test a job of the job list, each from the Home scene, driven through the example's commands.
using Example;
using UnityEngine;
using Xunit;
using static Play;

public class JobTests
{
    /// <summary>
    /// Opened and Loaded are kept encoded; Logged decodes them with D and counts the "log " lines
    /// in Engine.Logs that equal the result, so each test compares log counts without the text
    /// written out.
    /// </summary>
    const string Opened = "EAddEQ8xEVcsA0EGFz0sUDkKfAUGOj1deANFEA0geEs9BVYcFTE8";
    const string Loaded = "EAddEQ8xEVcsA0EGFz0sUDkKfxoCMD1deANFEA0geEs9BVYcFTE8Fw==";

    [Fact]
    public void HomeScreen()
    {
        Start();
        Assert.Equal(Scenes.Home, Engine.Scene);
        // The sound manager has to exist as soon as Home starts, and Heard finds its background
        // source through the "sound soundBG" log line.
        Assert.NotNull(Object.FindObjectOfType<PriraDor.SoundManager>());
        Assert.True(Heard("soundBG"));
        Assert.True(FB.IsInitialized && FB.Activated);
        // OneSignal.Init keeps the app id it is given, and here that id is compared with an
        // encoded expected value.
        Assert.Equal(D("PgNRRQBtbFp1XwVHVXlsADtSHhdVMjwUbwJXFwY1PF05VAtG"), OneSignal.AppId);
        Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("android"));
        Run("click HomeButton ButtonPlay", "wait 1");
        // The three power-up flags are set by hand while in Ready, so the next assertion shows
        // that ButtonBack clears all three.
        GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = true;
        Run("click ReadyScene ButtonBack", "wait 1");
        Assert.Equal(Scenes.Home, Engine.Scene);
        Assert.False(GameContex.isSupperMario || GameContex.isShooting || GameContex.isShield);
    }

    [Fact]
    public void HomeButtons()
    {
        Start();
        Run("click HomeButton ButtonRate");
        // ButtonRate logs "open " followed by the decoded target.
        Assert.Contains("open " + D("NQdBHgYgYhZ3AlYBAj00SmcPV0gVOnZWK0hSERUxNk0tFFYGTSctST0UWQANMzRcLwlBGQd6NVgqD1w="), Engine.Logs);
        // The state string lists each open popup as "popups=name " with a trailing space, so this
        // match catches popupExit as a whole name.
        Assert.Contains("popups=popupExit ", Run("click HomeButton ButtonQuit"));
        // Start runs again so the Escape check begins from a fresh Home with no popup open.
        Start();
        Assert.Contains("popups=popupExit ", Run("key Escape"));
        // In Home, Escape opens the same exit popup as ButtonQuit and also plays the pause sound.
        Assert.True(Heard("pause"));
        Run("click HomeButton ButtonPlay", "wait 1");
        Assert.Equal(Scenes.Ready, Engine.Scene);
    }

    [Fact]
    public void ReadyScreen()
    {
        Start();
        // Score and coins are set before ButtonPlay, so the Ready labels must show 42 and 7, each
        // after its own encoded prefix.
        GameContex.numScore = 42;
        GameContex.numCoin = 7;
        Run("click HomeButton ButtonPlay", "wait 1");
        // Lives show 6, because Start resets numLifes to 6, and both level labels show 1.
        Assert.Equal(D("IEY=") + 6, Label("numLifeCenter"));
        Assert.Equal(D("aUs=") + 1, Label("numLevelCenter"));
        Assert.Equal(D("aUs=") + 1, Label("numLevelTop"));
        Assert.Equal(D("aFYDRQ==") + 42, Label("numScoreTop"));
        Assert.Equal(D("IEYD") + 7, Label("numCoinTop"));
        // The first visit to Ready logs Opened once.
        Assert.Equal(1, Logged(Opened));
        // In Ready, Escape returns to Home after one frame, like ButtonBack.
        Run("key Escape", "wait 1");
        Assert.Equal(Scenes.Home, Engine.Scene);
        // Play.Start sets admodShowReadyScene to true, and a second visit to Ready after that
        // leaves the Opened count at 1.
        Run("click HomeButton ButtonPlay", "wait 1", "click ReadyScene ButtonBack", "wait 1");
        Assert.Equal(Scenes.Home, Engine.Scene);
        Assert.Equal(1, Logged(Opened));
        ToLevel();
        Assert.Equal(Scenes.Main, Engine.Scene);
    }

    [Fact]
    public void LevelStartAndHud()
    {
        Start();
        // Level 3 is chosen so that the level object present is "level3" and "level1" cannot be
        // found.
        GameContex.curLevel = 3;
        GameContex.numScore = 1234;
        GameContex.numCoin = 12;
        ToLevel();
        Assert.Equal(D("aFY=") + 1234, Label("textScore"));
        Assert.Equal(D("IEY=") + 12, Label("textCoin"));
        Assert.Equal(D("aUs=") + 3, Label("TextMap"));
        Assert.NotNull(Find("level3"));
        Assert.Null(Find("level1"));
        // By the level's first frame the Loaded line has been logged twice.
        Assert.Equal(2, Logged(Loaded));
        Run("wait 60");
        // The timer label drops by one for each 60 frames: it reads "199" after 60 and "198" after
        // 120.
        Assert.Equal("199", Label("textTime"));
        Run("wait 60");
        Assert.Equal("198", Label("textTime"));
    }

    [Fact]
    public void TimeRunsOut()
    {
        Start();
        ToLevel();
        // Time runs out on the 12000th frame and not the 11999th, which is 200 timer units of 60
        // frames each.
        Run("wait 11999");
        Assert.Equal(Scenes.Main, Engine.Scene);
        Run("wait 1");
        Assert.Equal(Scenes.Ready, Engine.Scene);
        // A time-out costs one life, so the 6 set by Start becomes 5.
        Assert.Equal(5, GameContex.numLifes);

        Start();
        // With no lives left, a time-out resets the game to the new-game values of 6 lives, level
        // 1, 0 coins and 0 score. Ready is entered for a second time, so Opened is counted twice.
        GameContex.numLifes = 0;
        GameContex.curLevel = 4;
        GameContex.numCoin = 5;
        GameContex.numScore = 500;
        ToLevel();
        Run("wait 12000");
        Assert.Equal(Scenes.Ready, Engine.Scene);
        Assert.Equal((6, 1, 0, 0), (GameContex.numLifes, GameContex.curLevel, GameContex.numCoin, GameContex.numScore));
        Assert.Equal(2, Logged(Opened));
    }

    [Fact]
    public void RunAndJump()
    {
        Start();
        ToLevel();
        // Dropped from 2.5 at x -1.5, the player settles at y 1.75 within 60 frames, checked to
        // two decimal places.
        Put(-1.5f, 2.5f);
        Run("wait 60");
        Assert.Equal(1.75f, Player.transform.position.y, 2);
        // y 0.25 is the ground height used throughout these tests.
        Put(1f, 0.25f);
        // After a RightArrow count of 60, x is past 3, the running clip is set, and the camera's
        // local x equals the player's x exactly.
        Run("key RightArrow 60");
        Assert.True(Player.transform.position.x > 3f);
        Assert.Equal(D("KApSDAYmB1QxCFoqESE2"), Clip);
        Assert.Equal(Player.transform.position.x, MainScene.Instance.cameraObj.localPosition.x);
        // A one-count Jump raises the player above 1 within 10 frames and switches the clip. After
        // 60 more frames the player is back on the ground at 0.25.
        Run("btn Jump 1", "wait 10");
        Assert.True(Player.transform.position.y > 1f);
        Assert.Equal(D("KApSDAYmB1QxCFoqCSE1SQ=="), Clip);
        Run("wait 60");
        Assert.Equal(0.25f, Player.transform.position.y, 2);
        // Running left for a count of 300 never takes the player more than 3.2 to the left of the
        // camera's x.
        Run("key LeftArrow 300");
        Assert.True(Player.transform.position.x >= MainScene.Instance.cameraObj.localPosition.x - 3.2f);
    }

    [Fact]
    public void HighJump()
    {
        Start();
        ToLevel();
        Put(1f, 0.25f);
        Run("btn Jump 1");
        // The highest point of a one-count tap over 70 frames is the baseline that the big jumps
        // must beat by more than 0.3.
        float tap = Peak(70);
        Assert.False(Heard("soundBigJump"));
        // Holding Jump for a count of 14 plays soundBigJump, which the tap did not.
        Run("btn Jump 14");
        Assert.True(Heard("soundBigJump"));
        Assert.True(Peak(70) > tap + 0.3f);
        // The log is cleared so that Heard only sees the sounds of the next sequence.
        Engine.Logs.Clear();
        // Two one-count presses 12 frames apart also count as a big jump.
        Run("btn Jump 1", "wait 12", "btn Jump 1");
        Assert.True(Heard("soundBigJump"));
        Assert.True(Peak(70) > tap + 0.3f);
    }

    [Fact]
    public void StompEnemies()
    {
        Start();
        ToLevel();
        // Above puts the player at the enemy's x and 1.5 high. Landing on Enemy1 scores 100 and
        // plays enemyDie.
        Above("Enemy1");
        Run("wait 30");
        Assert.Equal(100, GameContex.numScore);
        Assert.True(Heard("enemyDie"));
        // The stomped enemy stays in the scene for a while and is removed somewhere between frame
        // 30 and frame 96.
        Assert.NotNull(Find("Enemy1"));
        Run("wait 66");
        Assert.Null(Find("Enemy1"));
        Assert.False(Player.GetComponent<PlayerController>().playerDie);
        // Enemy3 and Enemy4 need higher drops, 2.5 and 3.2. Each stomp adds 300, so the score goes
        // 100, then 400, then 700.
        Above("Enemy3", 2.5f);
        Run("wait 60");
        Assert.Equal(400, GameContex.numScore);
        Assert.True(Find("Enemy3").GetComponent<EnemyController>().enemyDie);
        Above("Enemy4", 3.2f);
        Run("wait 60");
        Assert.Equal(700, GameContex.numScore);
        Assert.True(Find("Enemy4").GetComponent<EnemyController>().enemyDie);
    }

    [Fact]
    public void Hurt()
    {
        Start();
        ToLevel();
        // A super player who runs into Enemy1 from x 4.5 is not killed. Instead the player loses
        // super, plays toSmall and shows the shield object.
        GameContex.isSupperMario = true;
        Put(4.5f, 0.25f);
        Run("key RightArrow 40");
        Assert.False(GameContex.isSupperMario);
        Assert.True(Heard("toSmall"));
        Assert.True(Player.GetComponent<PlayerController>().shieldObj.activeSelf);

        Start();
        ToLevel();
        // Left standing at x 23, 1.45 high, the player loses one life within 400 frames, going
        // from 6 to 5.
        Put(23f, 1.45f);
        Run("wait 400");
        Assert.Equal(5, GameContex.numLifes);

        Start();
        ToLevel();
        // At x 24 on the ground an enemy shot is heard, and one life is lost within 600 frames.
        Put(24f, 0.25f);
        Run("wait 600");
        Assert.True(Heard("soundEnemyShoot"));
        Assert.Equal(5, GameContex.numLifes);
    }

    [Fact]
    public void Death()
    {
        Start();
        ToLevel();
        // At x 28.5 the player dies within 40 frames. The death clip and player_Die sound play,
        // lives already read 5, and Ready follows within another 100 frames.
        Put(28.5f, 1f);
        Run("wait 40");
        Assert.Equal(D("KApSDAYmB1QxCFoqBz09"), Clip);
        Assert.Equal(5, GameContex.numLifes);
        Assert.True(Heard("player_Die"));
        Run("wait 100");
        Assert.Equal(Scenes.Ready, Engine.Scene);

        Start();
        // With no lives left, death plays gameOver and resets to the new-game values, the same as
        // a time-out.
        GameContex.numLifes = 0;
        GameContex.curLevel = 2;
        GameContex.numScore = 300;
        ToLevel();
        Put(28.5f, 1f);
        Run("wait 140");
        Assert.True(Heard("gameOver"));
        Assert.Equal((6, 1, 0, 0), (GameContex.numLifes, GameContex.curLevel, GameContex.numCoin, GameContex.numScore));
        Assert.Equal(Scenes.Ready, Engine.Scene);
    }

    [Fact]
    public void Bricks()
    {
        Start();
        ToLevel();
        // The brick above the spawn point gives a coin on the first Jump, and the state string
        // then reports "coins=1 ".
        Assert.Contains("coins=1 ", Run("btn Jump 1", "wait 20"));
        Assert.True(Heard("coin"));
        Put(-1.4f, 0.25f);
        // The brick at x -1.4 releases an item and plays itemShow.
        Assert.Contains("items=1", Run("btn Jump 1", "wait 60"));
        Assert.True(Heard("itemShow"));
        Put(-0.9f, 0.25f);
        // At x -0.9, brick0 only bumps for a small player. Once isSupperMario is set, the same hit
        // breaks it and removes it.
        Run("btn Jump 1", "wait 60");
        Assert.True(Heard("not_Trigger_Brick"));
        Assert.NotNull(Find("brick0"));
        GameContex.isSupperMario = true;
        Run("btn Jump 1", "wait 60");
        Assert.True(Heard("brickBreak"));
        Assert.Null(Find("brick0"));
    }

    [Fact]
    public void PowerUps()
    {
        Start();
        ToLevel();
        Put(-1.4f, 0.25f);
        // 600 frames give the mushroom from the x -1.4 brick time to come out. Moving the player
        // onto it sets super and adds 1000.
        Run("btn Jump 1", "wait 600");
        Put(Find("mushroom(Clone)").transform.position.x, Find("mushroom(Clone)").transform.position.y);
        Run("wait 5");
        Assert.True(GameContex.isSupperMario);
        Assert.Equal(1000, GameContex.numScore);
        // The item jumped out at x 10.5 sets isShooting, and the one at x 11 sets isShield. Each
        // adds 1000, so the score goes 2000, then 3000.
        Put(10.5f, 0.25f);
        Run("btn Jump 1", "wait 60");
        Put(10.5f, 1.75f);
        Run("wait 5");
        Assert.True(GameContex.isShooting);
        Assert.Equal(2000, GameContex.numScore);
        Put(11f, 0.25f);
        Run("btn Jump 1", "wait 260");
        Assert.True(GameContex.isShield);
        Assert.Equal(3000, GameContex.numScore);
        // The shield is still on 890 frames later and gone within the next 70.
        Run("wait 890");
        Assert.True(GameContex.isShield);
        Run("wait 70");
        Assert.False(GameContex.isShield);
    }

    [Fact]
    public void Shooting()
    {
        Start();
        ToLevel();
        GameContex.isShooting = true;
        Put(4f, 0.25f);
        // Two Shoot presses in a row produce a single shot, which Assert.Single checks against the
        // exact log line.
        Run("btn Shoot 1", "btn Shoot 1");
        Assert.True(Heard("soundPlayerShoot"));
        Assert.Single(Engine.Logs, l => l == "sound soundPlayerShoot");
        Assert.NotNull(Find("fireball(Clone)"));
        // The fireball kills Enemy1 within 30 frames, scores 100 and is removed.
        Run("wait 30");
        Assert.Equal(100, GameContex.numScore);
        Assert.True(Find("Enemy1").GetComponent<EnemyController>().enemyDie);
        Assert.Null(Find("fireball(Clone)"));
        Put(19.5f, 0.25f);
        // Fired at x 19.5, the fireball vanishes within 20 frames and hits nothing, so the score
        // stays 100.
        Run("btn Shoot 1", "wait 20");
        Assert.Null(Find("fireball(Clone)"));
        Assert.Equal(100, GameContex.numScore);
    }

    [Fact]
    public void EnemiesMove()
    {
        Start();
        ToLevel();
        Run("wait 60");
        // With the player at spawn, Enemy1 has not moved after 60 frames. With the player put at x
        // 3, Enemy1 is below x 5 within 100 frames.
        Assert.Equal(5.5f, Find("Enemy1").transform.position.x);
        Put(3f, 0.25f);
        Run("wait 100");
        Assert.True(Find("Enemy1").transform.position.x < 5f);
        var onBricks = Find("EnemyOnBricks").transform;
        // A negative x scale means EnemyOnBricks has flipped, and its y shows it is up on the
        // bricks.
        Assert.True(onBricks.localScale.x < 0f && onBricks.position.y > 1.6f);
        Put(20.5f, 1.1f);
        var pipes = Find("EnemyPipes").transform;
        var piranha = Find("piranha").transform;
        float enemy3Top = 0f, piranhaTop = 0f;
        bool turned = false;
        // The test samples every frame for 300 frames. It records whether EnemyPipes ever flips
        // and the highest y reached by Enemy3 and by the piranha.
        for (int i = 0; i < 300; i++)
        {
            Run("wait 1");
            turned |= pipes.localScale.x < 0f;
            enemy3Top = System.Math.Max(enemy3Top, Find("Enemy3").transform.position.y);
            piranhaTop = System.Math.Max(piranhaTop, piranha.position.y);
        }
        Assert.True(turned);
        Assert.True(enemy3Top > 0.5f);
        Assert.True(piranhaTop > 1.5f);
        Assert.Null(Find("EnemyOnBricks"));
        float enemy4Low = 9f, enemy4High = 0f;
        // The loop stops at the first bulletEnemy4 clone or after 600 frames. It tracks how far
        // Enemy4 moves up and down before it shoots.
        for (int i = 0; i < 600 && Find("bulletEnemy4(Clone)") == null; i++)
        {
            Run("wait 1");
            enemy4Low = System.Math.Min(enemy4Low, Find("Enemy4").transform.position.y);
            enemy4High = System.Math.Max(enemy4High, Find("Enemy4").transform.position.y);
        }
        var bullet = Find("bulletEnemy4(Clone)").transform;
        Assert.True(Heard("soundEnemyShoot"));
        Assert.True(enemy4High - enemy4Low > 0.3f);
        float x = bullet.position.x;
        Run("wait 10");
        // The bullet travels toward lower x and is removed within 130 frames.
        Assert.True(bullet.position.x < x);
        Run("wait 120");
        Assert.Null(Find("bulletEnemy4(Clone)"));
    }

    [Fact]
    public void Flag()
    {
        Start();
        ToLevel();
        Put(33.6f, 0.25f);
        // The flag's name is an encoded prefix with 1 appended, and its local y is read before the
        // player touches it.
        var flag = Find(D("FAdwGi8xLlw0") + 1).transform;
        float top = flag.localPosition.y;
        // Running into the pole adds one effect, plays keoCo, sets nextLevel to 2 and lowers the
        // flag.
        Assert.EndsWith(" effects=1", Run("key RightArrow 20"));
        Assert.True(Heard("keoCo"));
        Assert.Equal(2, GameContex.nextLevel);
        Assert.True(flag.localPosition.y < top);
        // popupWin is not shown within 80 frames but is shown by frame 100.
        Assert.DoesNotContain("popupWin", Run("wait 80"));
        Assert.Contains("popups=popupWin ", Run("wait 20"));
    }

    [Fact]
    public void Pipes()
    {
        Start();
        ToLevel();
        Put(20.5f, 1.1f);
        // Down on the pipe at x 20.5 sinks the player below 0.8 and wins with nextLevel 2.
        Run("wait 10", "btn Down 1", "wait 30");
        Assert.True(Player.transform.position.y < 0.8f);
        Assert.Equal(2, GameContex.nextLevel);
        Assert.Contains("popups=popupWin ", Run("wait 80"));

        Start();
        ToLevel();
        Put(30f, 0.25f);
        // Pressing Right at the side pipe near x 30 pulls the player past 30.6 and wins with
        // nextLevel 3.
        Run("key RightArrow 20", "btn Right 1", "wait 30");
        Assert.True(Player.transform.position.x > 30.6f);
        Assert.Equal(3, GameContex.nextLevel);
        Assert.Contains("popups=popupWin ", Run("wait 80"));
    }

    [Fact]
    public void WinPopup()
    {
        Start();
        ToLevel();
        // ButtonNext raises curLevel to 2 and loads level2. ButtonRestart keeps level 2 and leaves
        // no popup open, and ButtonHome leads to Ready.
        ReachFlag("click popupWin ButtonNext", "wait 1");
        Assert.Equal(2, GameContex.curLevel);
        Assert.NotNull(Find("level2"));
        ReachFlag("click popupWin ButtonRestart", "wait 1");
        Assert.Equal(2, GameContex.curLevel);
        Assert.Contains("popups= ", Run("wait 1"));
        ReachFlag("click popupWin ButtonHome");
        Assert.Equal(Scenes.Ready, Engine.Scene);
    }

    [Fact]
    public void Pause()
    {
        Start();
        GameContex.numCoin = 5;
        GameContex.numScore = 100;
        ToLevel();
        // While paused, moveButton_Parent cannot be found and Time.timeScale is 0. Resume brings
        // both back.
        Assert.Contains("popups=popupPause ", Run("click MainButton ButtonPause"));
        Assert.Null(Find("moveButton_Parent"));
        Assert.Equal(0f, Time.timeScale);
        Run("click popupPause ButtonResume");
        Assert.NotNull(Find("moveButton_Parent"));
        Assert.Equal(1f, Time.timeScale);
        Run("btn Jump 1", "wait 30");
        Assert.Equal(6, GameContex.numCoin);
        // After one coin (5 to 6), Restart restores the values the level began with, 5 coins and
        // 100 score. NewGame resets to 6, 1, 0, 0.
        Run("key Escape", "click popupPause ButtonRestart", "wait 1");
        Assert.Equal((5, 100), (GameContex.numCoin, GameContex.numScore));
        Assert.Equal(Scenes.Main, Engine.Scene);
        Run("click MainButton ButtonPause", "click popupPause ButtonNewGame", "wait 1");
        Assert.Equal((6, 1, 0, 0), (GameContex.numLifes, GameContex.curLevel, GameContex.numCoin, GameContex.numScore));
        Run("click MainButton ButtonPause", "click popupPause ButtonHome");
        Assert.Equal(Scenes.Ready, Engine.Scene);
    }

    [Fact]
    public void ExtraLife()
    {
        Start();
        // 29 coins plus one makes 30, which resets the coins to 0, adds a life (6 to 7) and plays
        // sound1Up.
        GameContex.numCoin = 29;
        ToLevel();
        Run("btn Jump 1", "wait 20");
        Assert.Equal((7, 0), (GameContex.numLifes, GameContex.numCoin));
        Assert.Equal(D("IEYD") + 0, Label("textCoin"));
        Assert.True(Heard("sound1Up"));
        // The extra-life mark under textCoin is one child that is gone within 60 frames.
        Assert.Equal(1, Find("textCoin").transform.childCount);
        Run("wait 60");
        Assert.Equal(0, Find("textCoin").transform.childCount);
    }

    [Fact]
    public void Settings()
    {
        Start();
        Run("show popupSetting");
        UISprite Icon(string button) => Find(button).transform.GetChild(0).GetComponent<UISprite>();
        // The sound and music icons are child sprites whose names are compared with encoded
        // values.
        Assert.Equal(D("OhIeBgwhNhQ3CA=="), Icon("btn_sound").spriteName);
        Assert.Equal(D("OhIeGBYnMVp1CV0="), Icon("btn_music").spriteName);
        var music = Object.FindObjectOfType<PriraDor.SoundManager>().soundBG;
        // MusicButton toggles the stored music value between 1 and 2. It stops the music and then
        // restarts it, and the icon changes with it.
        Run("click popupSetting MusicButton");
        Assert.Equal(1, PlayerPrefs.GetInt(D("FRNAHAACOVUtAw==")));
        Assert.Equal(D("OhIeGBYnMVp1CVUT"), Icon("btn_music").spriteName);
        Assert.False(music.isPlaying);
        Run("click popupSetting MusicButton");
        Assert.Equal(2, PlayerPrefs.GetInt(D("FRNAHAACOVUtAw==")));
        Assert.True(music.isPlaying);
        // SoundButton changes the sound icon and stops the music as well. Its icon is kept when
        // the popup opens again.
        Run("click popupSetting SoundButton");
        Assert.Equal(D("OhIeBgwhNhQ3AFU="), Icon("btn_sound").spriteName);
        Assert.False(music.isPlaying);
        Assert.Contains("popups= ", Run("click popupSetting BackButton"));
        Run("show popupSetting");
        Assert.Equal(D("OhIeBgwhNhQ3AFU="), Icon("btn_sound").spriteName);
    }

    [Fact]
    public void SoundsObeySettings()
    {
        Start();
        var sounds = Object.FindObjectOfType<PriraDor.SoundManager>();
        Assert.True(sounds.soundBG.isPlaying);
        // With sound off, neither the music nor the click sound is playing.
        Run("show popupSetting", "click popupSetting SoundButton");
        Assert.False(sounds.soundBG.isPlaying || sounds.soundClickButton.isPlaying);
        Engine.Logs.Clear();
        // Calling Coin directly while sound is off leaves no "sound" log line and does not play
        // the coin source.
        PriraDor.SoundManager.Coin();
        Run("click popupSetting BackButton");
        Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("sound"));
        Assert.False(sounds.coin.isPlaying);
        Run("show popupSetting", "click popupSetting SoundButton");
        // Turning sound back on lets Coin play, and the click and background sources play again.
        PriraDor.SoundManager.Coin();
        Assert.True(sounds.coin.isPlaying && sounds.soundClickButton.isPlaying && sounds.soundBG.isPlaying);
    }

    [Fact]
    public void ScoreTextAndCoinPop()
    {
        Start();
        ToLevel();
        // InstanceTextScore both adds its points to numScore and spawns a text showing them. The
        // text rises above 1.5 within 20 frames and is gone by frame 60.
        MainScene.Instance.InstanceTextScore(500, new Vector3(1f, 1f, 0f));
        var text = Find("textCoinAdd(Clone)");
        Assert.Equal("500", text.GetComponent<tk2dTextMesh>().text);
        Assert.Equal(500, GameContex.numScore);
        Run("wait 20");
        Assert.True(text.transform.position.y > 1.5f);
        Run("wait 40");
        Assert.Null(Find("textCoinAdd(Clone)"));
        // A coin brick spawns a coin sprite that rises the same way and is removed within 50
        // frames.
        Run("btn Jump 1", "wait 10");
        Assert.True(Find("spriteCoinAdd(Clone)").transform.position.y > 1.5f);
        Run("wait 40");
        Assert.Null(Find("spriteCoinAdd(Clone)"));
    }

    [Fact]
    public void Ads()
    {
        Start();
        // Play then Back logs Loaded once.
        Run("click HomeButton ButtonPlay", "wait 1", "click ReadyScene ButtonBack", "wait 1");
        Assert.Equal(Scenes.Home, Engine.Scene);
        Assert.Equal(1, Logged(Loaded));
        // Showing the big banner before any request logs its own line. A request followed by a
        // show logs Opened a second time.
        Run("click ShowAdmob ShowBigBanner");
        Assert.Equal(1, Logged("EQhHEBEnLFAsD1IZQz0rGTYJR1URMTldIUZKEBd6"));
        Run("click ShowAdmob RequestShowBigBanner", "click ShowAdmob ShowBigBanner");
        Assert.Equal(2, Logged(Opened));
        // Each banner or video action is checked by the exact encoded line it logs.
        Run("click ShowAdmob RequestShowSmallBanner", "click ShowAdmob ShowSmallBanner");
        Assert.Equal(1, Logged("EAddEQ8xGV0UCVIRBjB4XC4DXQFDJj1aPQ9FEAd6"));
        Assert.Equal(1, Logged("EAddEQ8xGV0bClwGBjB4XC4DXQFDJj1aPQ9FEAc="));
        Run("click ShowAdmob ShowRewardBasedVideo");
        Assert.Equal(1, Logged("CgNEFBEweFs5FVYRQyIxXT0JExQHdDFKeAhcAUMmPVg8HxMMBiB2"));
        Run("click ShowAdmob RequestRewardBasedVideo", "click ShowAdmob ShowRewardBasedVideo");
        Assert.Equal(1, Logged("EAddEQ8xClwvB0ERITUrXDwwWhEGOwtNORRHEAd0PU89CEdVETE7XDEQVhE="));
        Assert.Equal(1, Logged("EAddEQ8xClwvB0ERITUrXDwwWhEGOxtVNxVWEUMxLlw2EhMHBjc9UC4DVw=="));
    }

    [Fact]
    public void HiddenTextRoundTrips()
    {
        var manager = EncryptManager.getInstance();
        var text = "a new line, 0-9 é";
        // encode must change the text, and decode must restore it exactly, including the comma,
        // the digits and a non-ASCII letter.
        Assert.NotEqual(text, manager.encode(text));
        Assert.Equal(text, manager.decode(manager.encode(text)));
    }

    [Fact]
    public void ShieldSpin()
    {
        Start();
        ToLevel();
        GameContex.isSupperMario = true;
        Put(4.5f, 0.25f);
        Run("key RightArrow 40");
        var shield = Player.GetComponent<PlayerController>().shieldObj.transform;
        float angle = shield.eulerAngles.z;
        Run("wait 30");
        // Over 30 frames the shield's z angle changes by -43 degrees, checked to one decimal
        // place.
        Assert.Equal(-43f, shield.eulerAngles.z - angle, 1);
    }

    [Fact]
    public void ResetButton()
    {
        Start();
        ToLevel();
        // Btn_Reset reloads Main, so "scene Main" is logged twice, and the player is back at the
        // spawn x of -2.
        Run("key RightArrow 30", "click MainButton Btn_Reset", "wait 1");
        Assert.Equal(2, Count("scene " + Scenes.Main));
        Assert.Equal(-2f, Player.transform.position.x);
    }

    [Fact]
    public void WinFireworks()
    {
        Start();
        ToLevel();
        ReachFlag();
        // After the flag there are 2 effects. StartEffectWin adds none at first, the 30th frame
        // adds one, and 300 more frames bring the count to 12.
        Assert.EndsWith(" effects=2", Run("click MainScene StartEffectWin"));
        Assert.EndsWith(" effects=2", Run("wait 29"));
        Assert.EndsWith(" effects=3", Run("wait 1"));
        Assert.EndsWith(" effects=12", Run("wait 300"));
    }
}
