// The rules the jobs rest on: label padding, stomps and side hits, protection, shells, bricks, the last
// level, the pause and silent sounds.
using Example;
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void ScoreAndCoinLabelsPadAtEachWidth()
    {
        Start();
        Run("click HomeButton ButtonPlay", "wait 1");
        // Each score shows as six zero-padded digits and each coin count as two digits after the
        // encoded prefix. For example, 42 gives "000042" and coin 42 % 20 = 2 gives "02", while
        // 123456 fills all six.
        foreach (var score in new[] { 7, 42, 512, 4096, 65536, 123456 })
        {
            GameContex.numScore = score;
            GameContex.numCoin = score % 20;
            Run("click ReadyScene ButtonPlay", "wait 1");
            Assert.Equal(score.ToString("D6"), Label("textScore"));
            Assert.Equal(D("IEY=") + (score % 20).ToString("D2"), Label("textCoin"));
            // Pause then Home lands in Ready, where the top labels are checked. The next pass's
            // ButtonPlay then starts from there.
            Run("click MainButton ButtonPause", "click popupPause ButtonHome", "wait 1");
            Assert.Equal(score.ToString("D6"), Label("numScoreTop"));
            Assert.Equal(D("IEY=") + (score % 20).ToString("D2"), Label("numCoinTop"));
        }
    }

    [Fact]
    public void StompKillsTheEnemyAndASideHitKillsThePlayer()
    {
        Start();
        ToLevel();
        // A stomp kills Enemy1 and leaves the player alive.
        Above("Enemy1");
        Run("wait 30");
        Assert.True(Find("Enemy1").GetComponent<EnemyController>().enemyDie);
        Assert.False(Player.GetComponent<PlayerController>().playerDie);

        Start();
        ToLevel();
        // Running into Enemy1 from the side kills the player instead, and no points are scored.
        Put(4.5f, 0.25f);
        Run("key RightArrow 40");
        Assert.False(Find("Enemy1").GetComponent<EnemyController>().enemyDie);
        Assert.True(Player.GetComponent<PlayerController>().playerDie);
        Assert.Equal(0, GameContex.numScore);
    }

    [Fact]
    public void SuperPlayerHurtIsProtectedForOneSecond()
    {
        Start();
        ToLevel();
        GameContex.isSupperMario = true;
        // After the hit costs super, the player is still alive 20 frames later. The shield is off
        // by frame 60, and running back into the enemy then kills the player.
        Put(4.5f, 0.25f);
        Run("key RightArrow 40");
        Assert.False(GameContex.isSupperMario);
        Run("wait 20");
        Assert.False(Player.GetComponent<PlayerController>().playerDie);
        Run("wait 40");
        Assert.False(Player.GetComponent<PlayerController>().shieldObj.activeSelf);
        Run("key LeftArrow 60");
        Assert.True(Player.GetComponent<PlayerController>().playerDie);
    }

    [Fact]
    public void ShellIsKickedTheWayThePlayerFacesAndKillsEnemies()
    {
        Start();
        ToLevel();
        // Stomping Enemy2 turns it into a shell that is kicked the way the player faces. Facing
        // right, it moves more than 0.5 right within 40 frames and later kills Enemy3, bringing
        // the score to 300.
        Above("Enemy2");
        Run("wait 20");
        var shell = Find("Enemy2").transform;
        Assert.True(shell.GetComponent<EnemyController>().enemyDie);
        float x = shell.position.x;
        Run("wait 40");
        Assert.True(shell.position.x > x + 0.5f);
        var enemy3 = Find("Enemy3").GetComponent<EnemyController>();
        for (int i = 0; i < 300 && !enemy3.enemyDie; i++) Run("wait 1");
        Assert.True(enemy3.enemyDie);
        Assert.Equal(300, GameContex.numScore);

        Start();
        ToLevel();
        // A LeftArrow count of 1 turns the player to face left, so the shell then moves more than
        // 0.5 left.
        Run("key LeftArrow 1");
        Above("Enemy2");
        Run("wait 20");
        shell = Find("Enemy2").transform;
        x = shell.position.x;
        Run("wait 40");
        Assert.True(shell.position.x < x - 0.5f);
    }

    [Fact]
    public void BrickSpendsItsLastCoinAndHitsWhatStandsOnIt()
    {
        Start();
        ToLevel();
        // Two hits take 2 coins from the brick without not_Trigger_Brick. A third hit, even as
        // super, only bumps the brick: no coin is added and brickCoin stays.
        Run("btn Jump 1", "wait 60", "btn Jump 1", "wait 60");
        Assert.Equal(2, GameContex.numCoin);
        Assert.False(Heard("not_Trigger_Brick"));
        GameContex.isSupperMario = true;
        Run("btn Jump 1", "wait 60");
        Assert.Equal(2, GameContex.numCoin);
        Assert.True(Heard("not_Trigger_Brick"));
        Assert.NotNull(Find("brickCoin"));

        Put(7.5f, 0.25f);
        // Hitting the brick under EnemyOnBricks from x 7.5 kills that enemy and scores 100.
        Run("btn Jump 1", "wait 20");
        Assert.True(Find("EnemyOnBricks").GetComponent<EnemyController>().enemyDie);
        Assert.Equal(100, GameContex.numScore);

        Start();
        ToLevel();
        Put(-1.4f, 0.25f);
        Run("btn Jump 1", "wait 60");
        Put(-2.6f, 0.25f);
        var mushroom = Find("mushroom(Clone)").transform;
        // The test waits until the mushroom passes x -1.1 and then bumps the brick under it. The
        // bump flips its x scale negative.
        for (int i = 0; i < 900 && mushroom.position.x < -1.1f; i++) Run("wait 1");
        Put(-1f, 0.25f);
        Run("btn Jump 1", "wait 20");
        Assert.True(mushroom.localScale.x < 0f);
    }

    [Fact]
    public void LastLevelWinHidesNext()
    {
        Start();
        // Level 11's win sets nextLevel to 12. It hides btn_Next and shows lLevelMax.
        GameContex.curLevel = 11;
        ToLevel();
        Assert.NotNull(Find("level11"));
        ReachFlag();
        Assert.Equal(12, GameContex.nextLevel);
        Assert.Null(Find("btn_Next"));
        Assert.NotNull(Find("lLevelMax"));
    }

    [Fact]
    public void PauseFreezesTheTimer()
    {
        Start();
        ToLevel();
        // Escape pauses the level. The timer stays at "199" through 120 frames, and RightArrow
        // leaves the player at the spawn x of -2.
        Run("wait 60", "key Escape");
        Assert.Equal("199", Label("textTime"));
        Run("wait 120", "key RightArrow 30");
        Assert.Equal("199", Label("textTime"));
        Assert.Equal(-2f, Player.transform.position.x);
        // After Resume the timer goes on, reading "198" 60 frames later.
        Run("click popupPause ButtonResume", "wait 60");
        Assert.Equal("198", Label("textTime"));
    }

    [Fact]
    public void NoSoundAtAllWhileSoundIsOff()
    {
        Start();
        // With sound switched off in Home, starting a level, taking a coin and pausing log no
        // "sound" line, and the music does not play.
        Run("show popupSetting", "click popupSetting SoundButton", "click popupSetting BackButton");
        Engine.Logs.Clear();
        ToLevel();
        Run("btn Jump 1", "wait 20", "key Escape");
        Assert.Equal(1, GameContex.numCoin);
        Assert.Contains("popups=popupPause ", Game.State());
        Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("sound"));
        Assert.False(Object.FindObjectOfType<PriraDor.SoundManager>().soundBG.isPlaying);
    }
}
