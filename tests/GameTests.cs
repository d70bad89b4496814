using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The engine stand-in is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly ArrayEnemy arrayEnemy;
    readonly HealthBarPlayer healthPlayer;
    readonly PlayerTank player;
    readonly ButtonManage buttons;
    readonly Level level;

    public GameTests()
    {
        // PlayerPrefs is static and outlives a scene, so it is cleared first; otherwise a high
        // score or bonus from an earlier test would reach the Starts that read it.
        PlayerPrefs.DeleteAll();
        Scene.Build();
        arrayEnemy = Find<ArrayEnemy>();
        healthPlayer = Find<HealthBarPlayer>();
        player = Find<PlayerTank>();
        buttons = Find<ButtonManage>();
        level = Find<Level>();
    }

    static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    void KillEveryEnemy()
    {
        // 1000 damage is more than any enemy type's health, the largest being 80, so each hit
        // kills.
        foreach (var enemy in arrayEnemy.enemyList.Where(e => e.gameObject.activeSelf && !e.isDead))
            enemy.healthBar.attacked(1000);
    }

    [Fact]
    public void RoundZeroSpawnsAndEachClearedRoundStartsTheNext()
    {
        // The first frame runs ArrayEnemy's Start, which begins round zero; three type-0 enemies
        // are expected, at pool indices 0, 6 and 12.
        Engine.Run(0.1f);
        Assert.Equal(0, arrayEnemy.indexRound);
        Assert.Equal(3, arrayEnemy.numberCurrent);
        Assert.All(new[] { 0, 6, 12 }, i => Assert.Equal(20, arrayEnemy.enemyList[i].healthBar.healthCurrent));

        // The pooled enemies still fading out are spawned again at once.
        for (int round = 1; round <= 2; round++)
        {
            KillEveryEnemy();
            // Five seconds leave time for the killed enemies to fade and for the next round's wave
            // to spawn.
            Engine.Run(5);
            Assert.Equal(round, arrayEnemy.indexRound);
            Assert.InRange(arrayEnemy.numberCurrent, 6, 9);
            Assert.Equal(arrayEnemy.numberCurrent, arrayEnemy.enemyList.Count(e => e.gameObject.activeSelf));
        }
        Assert.Same(player.sprites[1], player.spriteR.sprite);
    }

    /// <summary>
    /// Columns: round, expected Level.MAXID, spawner 0's minID, maxID and maxEnemy, and the index
    /// of the player's sprite.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0, 1, 2, 0)]
    [InlineData(3, 1, 0, 2, 4, 0)]
    [InlineData(7, 2, 0, 3, 4, 0)]
    [InlineData(12, 3, 0, 4, 4, 0)]
    [InlineData(15, 4, 1, 5, 4, 4)]
    [InlineData(25, 5, 1, 6, 5, 0)]
    [InlineData(30, 5, 2, 6, 6, 0)]
    [InlineData(34, 5, 3, 6, 7, 0)]
    [InlineData(40, 5, 4, 6, 7, 0)]
    public void RoundBandsPickEnemyTypesWaveSizesAndSprites(int round, int maxIdLevel, int minID, int maxID, int maxEnemy, int sprite)
    {
        // Set before any frame, so the Start run in the first frame begins this round rather than
        // round zero.
        arrayEnemy.indexRound = round;
        Engine.Run(0.1f);
        var spawner = arrayEnemy.createEnemy[0];
        Assert.Equal((maxIdLevel, minID, maxID, maxEnemy), (level.MAXID, spawner.minID, spawner.maxID, spawner.maxEnemy));
        // maxID is excluded from the IDs drawn, so round 0's minID 0 and maxID 1 allow only ID 0.
        Assert.InRange(arrayEnemy.enemyList[0].ID, minID, maxID - 1);
        Assert.Same(player.sprites[sprite], player.spriteR.sprite);
    }

    [Theory]
    [InlineData(5, 2)]
    [InlineData(10, 3)]
    [InlineData(22, 5)]
    public void BossRoundsSkipTheWavesAndSpawnerOneBringsTheBoss(int round, int sprite)
    {
        arrayEnemy.indexRound = round;
        Engine.Run(0.1f);
        Assert.True(healthPlayer.sofm.gameObject.activeSelf);
        Assert.Equal(arrayEnemy.createEnemy[1].transform.position, healthPlayer.sofm.transform.position);
        Assert.DoesNotContain(arrayEnemy.enemyList, e => e.gameObject.activeSelf);
        Assert.Equal(1, arrayEnemy.numberCurrent);
        Assert.Same(player.sprites[sprite], player.spriteR.sprite);
    }

    [Fact]
    public void EnemyHitShrinksTheBarAndTheEmptyingHitKillsIt()
    {
        Engine.Run(0.1f);
        var enemy = arrayEnemy.enemyList[0];
        enemy.healthBar.attacked(5);
        Assert.Equal(15, enemy.healthBar.healthCurrent);
        // 15 of 20 health left: the bar's x scale is expected to be that fraction, 0.75.
        Assert.Equal(0.75f, enemy.healthBar.transform.localScale.x, 3);
        Assert.True(Find<SoundManage>().sounds[4].isPlaying);

        // Overkill still kills: the score rises by type 0's 10 experience, the count drops from 3
        // to 2, and the collider stays off while the enemy fades.
        enemy.healthBar.attacked(100);
        Assert.True(enemy.isDead);
        Assert.Equal(10, level.score);
        Assert.Equal(2, arrayEnemy.numberCurrent);
        Assert.False(enemy.GetComponent<Collider2D>().enabled);
        Engine.Run(1);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.True(enemy.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void BossShootsAfterTwoSecondsHomesAndDiesInItsSecondPhase()
    {
        var sofm = healthPlayer.sofm;
        arrayEnemy.indexRound = 5;
        // The first boss shot is expected between 1.9 and 2.1 seconds: no bullet is active before,
        // and isSofm is set after.
        Engine.Run(1.9f);
        Assert.DoesNotContain(sofm.bullets, b => b.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.True(player.isSofm);
        // By 2.9 s the bullet should have homed in and hit for 20, not the bullet's dame of 30,
        // and the hit clears isSofm.
        Engine.Run(0.8f);
        Assert.Equal(80, healthPlayer.healthCurrent);
        Assert.False(player.isSofm);

        // The boss bar's maximum is 100; the first 100 damage leaves the boss alive with its bar
        // turned to colorTarget, and only the second kills it.
        sofm.healthBar.attacked(100);
        Assert.True(sofm.gameObject.activeSelf);
        Assert.Equal(sofm.healthBar.colorTarget, sofm.healthBar.GetComponent<SpriteRenderer>().color);
        sofm.healthBar.attacked(100);
        Assert.True(sofm.isDead);
        Engine.Run(1);
        Assert.False(sofm.gameObject.activeSelf);
        Assert.Equal(100, healthPlayer.healthCurrent);
        Assert.Equal(6, arrayEnemy.indexRound);
    }

    /// <summary>
    /// Puts a bullet where the boss would, but without setting the player's isSofm flag.
    /// </summary>
    static void Fire(BulletSofm bullet, Vector3 at)
    {
        bullet.transform.position = at;
        bullet.gameObject.SetActive(true);
    }

    /// <summary>
    /// Columns: the round and the damage one boss bullet is expected to deal; round 25 deals none.
    /// </summary>
    [Theory]
    [InlineData(7, 20)]
    [InlineData(11, 30)]
    [InlineData(24, 50)]
    [InlineData(25, 0)]
    public void BossBulletDamageFollowsTheRoundBand(int round, int damage)
    {
        Engine.Run(0.1f);
        arrayEnemy.indexRound = round;
        var bullet = healthPlayer.sofm.bullets[0];
        Fire(bullet, player.transform.position);
        // One frame: the bullet sits on the player, and distance 0 is below the radii 0.2 + 0.5,
        // so the trigger fires at once.
        Engine.Run(0.02f);
        Assert.Equal(100 - damage, healthPlayer.healthCurrent);
        Assert.False(bullet.gameObject.activeSelf);
    }

    [Fact]
    public void BossBulletStopsAtAWallAndRemovesOnlyAnItemWithNoCollisionsLeft()
    {
        Engine.Run(0.1f);
        var bullets = healthPlayer.sofm.bullets;
        var wall = UnityEngine.Object.FindObjectsOfType<Collider2D>().First(c => c.tag == "Wall");
        var item = Find<ItemManage>().items[0];
        // With countCollision 1 the item survives the hit, yet the bullet still stops; at 0, the
        // next hit removes it.
        item.countCollision = 1;
        Fire(bullets[0], wall.transform.position);
        Fire(bullets[1], item.transform.position);
        Engine.Run(0.02f);
        Assert.DoesNotContain(bullets, b => b.gameObject.activeSelf);
        Assert.True(item.gameObject.activeSelf);

        item.countCollision = 0;
        Fire(bullets[2], item.transform.position);
        Engine.Run(0.02f);
        Assert.False(item.gameObject.activeSelf);
    }

    [Fact]
    public void PlayerHitsAreCutByDefenceCappedWithoutItAndIgnoredWhileNotAttackable()
    {
        Engine.Run(0.1f);
        healthPlayer.ratioDefender = 5;
        // Defence 5 means 5%: 30 less 5% is 28.5, and the expected 72 shows 28 taken; the
        // undefended 30 after it is expected to take only 10.
        healthPlayer.attacked(30);
        Assert.Equal(72, healthPlayer.healthCurrent);
        healthPlayer.acttackedNoDefense(30);
        Assert.Equal(62, healthPlayer.healthCurrent);

        // With ISACTACKED false, as stopCreateEnemy leaves it, both kinds of hit are ignored.
        arrayEnemy.ISACTACKED = false;
        healthPlayer.attacked(30);
        healthPlayer.acttackedNoDefense(30);
        Assert.Equal(62, healthPlayer.healthCurrent);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DeathEndsTheGameAndHideMenuNotTimeStartsANewOne(bool noDefense)
    {
        Engine.Run(0.1f);
        arrayEnemy.enemyList[0].healthBar.attacked(100);
        while (player.gameObject.activeSelf)
            if (noDefense) healthPlayer.acttackedNoDefense(10); else healthPlayer.attacked(200);
        Assert.False(arrayEnemy.ISACTACKED);
        Assert.Equal(10, Find<CreateGooglePlay>().bestScore);
        Assert.Equal(10, PlayerPrefs.GetInt("HighScore"));
        Assert.True(healthPlayer.bgMg.door.activeSelf);
        Assert.True(buttons.menu.activeSelf && buttons.pauseStart[1].activeSelf && !buttons.pauseStart[0].activeSelf);
        Assert.Equal(1, Find<GoogleMobileAdsDemoScript>().interstitialsShown);

        buttons.HideMenuNotTime();
        Engine.Run(0.1f);
        Assert.True(player.gameObject.activeSelf);
        Assert.False(buttons.menu.activeSelf);
        Assert.Equal((100, 0, 3, 1, 0), (healthPlayer.healthCurrent, arrayEnemy.indexRound, arrayEnemy.numberCurrent, level.level, level.score));
    }

    [Fact]
    public void KillExperienceLevelsUpAndHealingStopsAtTheRaisedMaximum()
    {
        Engine.Run(0.1f);
        // A threshold of 10 lets one kill level up: 10 experience reaches 10, giving level 2 and
        // threshold 110, and the expected 120 health matches the scene's levelUp of 20 on top of
        // 100.
        level.maxExperienceLevel = 10;
        arrayEnemy.enemyList[0].healthBar.attacked(100);
        Assert.Equal((2, 10), (level.level, level.score));
        Assert.Equal(120, healthPlayer.healthCurrent);

        // 30 damage with no defence leaves 90; healing 10 is expected to reach 100, then 50 more
        // stops at 120, the raised maximum.
        healthPlayer.attacked(30);
        healthPlayer.addHealth(10);
        Assert.Equal(100, healthPlayer.healthCurrent);
        healthPlayer.addHealth(50);
        Assert.Equal(120, healthPlayer.healthCurrent);
    }

    [Fact]
    public void PauseMenuStopsTimeUntilHidden()
    {
        Engine.Run(0.1f);
        var enemy = arrayEnemy.enemyList[0];
        enemy.healthBar.attacked(100);
        // Frame sets deltaTime to FrameLength × timeScale, so with timeScale 0 coroutine waits
        // stop counting down; the fading enemy is expected to stay shown for 2 s.
        buttons.ShowMenu();
        Assert.True(buttons.menu.activeSelf);
        Engine.Run(2);
        Assert.True(enemy.gameObject.activeSelf);

        buttons.HideMenu();
        Engine.Run(1);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.False(buttons.menu.activeSelf);
    }

    [Fact]
    public void RateAndShareGrantTheirBonusOnceAndKeepTheirIconsHidden()
    {
        Engine.Run(0.1f);
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        buttons.rate();
        buttons.facebook();
        Console.SetOut(console);
        Assert.Contains("https://play.google.com", output.ToString());
        Assert.Contains("fb://page/", output.ToString());
        Assert.Contains("Defense 5%  Speed 5", level.textLevel.text);
        Assert.DoesNotContain(buttons.iconRateFacebook, icon => icon.activeSelf);

        // Rebuilt without DeleteAll: PlayerPrefs keeps the bonus, so the new scene is expected to
        // show it and keep the icons hidden.
        Scene.Build();
        Engine.Run(0.1f);
        Assert.DoesNotContain(Find<ButtonManage>().iconRateFacebook, icon => icon.activeSelf);
        Assert.Contains("Defense 5%  Speed 5", Find<Level>().textLevel.text);
    }

    [Fact]
    public void QuitSignsOutAndQuits()
    {
        buttons.quit();
        Assert.False(Find<CreateGooglePlay>().signedIn);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void MenuButtonsOrbitAtTwentyDegreesASecond()
    {
        // 50 frames make one second; Button0 starts 2 units right of the centre (100, 0) and is
        // expected to have turned 20 degrees clockwise, hence the negative angle.
        Engine.Run(1);
        var position = buttons.buttons[0].transform.position;
        double angle = -20 * Math.PI / 180;
        Assert.Equal(100 + 2 * Math.Cos(angle), position.x, 3);
        Assert.Equal(2 * Math.Sin(angle), position.y, 3);
    }

    [Fact]
    public void ScrollbarMapsOntoTheVirtualAxis()
    {
        Find<InputAxisScrollbar>().HandleInput(0.25f);
        Assert.Equal(-0.5f, CrossPlatformInputManager.GetAxis("Horizontal"));
    }

    [Fact]
    public void HudShowsThePlayerAndCheckScoreKeepsTheBest()
    {
        Engine.Run(0.1f);
        Assert.Equal("Level 1  Score 0  Health 100  Defense 0%  Speed 0", level.textLevel.text);
        level.score = 30;
        level.checkScore();
        level.score = 20;
        level.checkScore();
        Assert.Equal("High score 30", level.textHighScore.text);
    }
}
