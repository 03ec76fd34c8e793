/*
 * Tests the player's steering, frequency limits, firing, damage, death and respawn; Lasers, shared
 * with the enemy tests, finds active lasers by target tag.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in holds one scene for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerShipTests
{
    readonly Level level = new Level();

    internal static Projectile[] Lasers(string targetTag){
        return UnityEngine.Object.FindObjectsOfType<Projectile>().Where(p => p.targetTag == targetTag).ToArray();
    }

    [Fact]
    public void ArrowsShiftTheShipAndTuneTheFrequency(){
        level.Run(30, KeyCode.RightArrow, KeyCode.UpArrow);
        PlayerShip player = level.player;
        // Over 30 frames the ship has scrolled timer times 2 and shifted 30 × 0.05 = 1.5; the
        // frequency rose 30 × 0.02 = 0.6.
        Assert.Equal(-5 + player.timer * 2 + 30 * 0.05f, player.transform.position.x, 3);
        Assert.Equal(1 + 30 * 0.02f, player.frequency, 3);
    }

    [Fact]
    public void OffsetAndFrequencyStopAtTheirLimits(){
        PlayerShip player = level.player;
        level.Run(200, KeyCode.RightArrow, KeyCode.UpArrow);
        Assert.Equal(-5 + player.timer * 2 + 3, player.transform.position.x, 3);
        Assert.Equal(4, player.frequency);
        // 400 frames down from 4 would reach −4, so the frequency rests at its floor of 1 and the
        // offset at −3.
        level.Run(400, KeyCode.LeftArrow, KeyCode.DownArrow);
        Assert.Equal(-5 + player.timer * 2 - 3, player.transform.position.x, 3);
        Assert.Equal(1, player.frequency);
    }

    [Fact]
    public void AFrequencyChangeKeepsTheWaveContinuous(){
        PlayerShip player = level.player;
        level.Run(120);
        level.Run(1, KeyCode.UpArrow);
        Assert.Equal(1.02f, player.GetFrequency());
        // Right after the change to 1.02, y still equals sin(timer) at the old frequency, so the
        // wave does not jump.
        Assert.Equal(Math.Sin(player.timer), player.transform.position.y, 4);
    }

    [Fact]
    public void ZFiresALaserWithTheFrequencyAsDamage(){
        level.Run(1, KeyCode.Z);
        Projectile laser = Assert.Single(Lasers("Enemy"));
        Assert.Equal(1, laser.damage);
        Assert.Equal(-5, laser.transform.position.x);
    }

    [Fact]
    public void NoSecondShotBeforeTheReloadNorWhileDead(){
        level.Run(15, KeyCode.Z);
        Assert.Single(Lasers("Enemy"));
        level.Run(10, KeyCode.Z);
        Assert.Equal(2, Lasers("Enemy").Length);

        // Three damage empties health, and the test expects no shot while the ship is dead.
        level.player.TakeDamage(3);
        level.Run(60, KeyCode.Z);
        Assert.Equal(2, Lasers("Enemy").Length);
    }

    [Fact]
    public void AHitCostsALifeAtZeroHealthThenTheShipBlinksAndComesBack(){
        PlayerShip player = level.player;
        level.Run(1);
        player.TakeDamage(1);
        Assert.False(player.shield.activeSelf);
        Assert.True(player.shipNormal.activeSelf);
        // After 61 frames a new hit counts again: health 2 minus 2 is 0, which costs a life, 2 to
        // 1.
        level.Run(61);
        player.TakeDamage(2);
        Assert.Equal(0, player.health);
        Assert.Equal(1, player.lives);
        Assert.False(player.shipDamaged.activeSelf);

        bool blinked = false;
        // Within these 120 frames the normal sprite must blink off at least once and the ship must
        // return at full health with every part shown.
        for(int i = 0; i < 120; i++){
            level.Run(1);
            blinked |= !player.shipNormal.activeSelf;
        }
        Assert.True(blinked);
        Assert.Equal(3, player.health);
        Assert.True(player.shipDamaged.activeSelf && player.shipNormal.activeSelf && player.shield.activeSelf);
    }

    [Fact]
    public void HitsAreIgnoredDuringTheDamageTimer(){
        level.Run(1);
        level.player.TakeDamage(1);
        level.player.TakeDamage(1);
        Assert.Equal(2, level.player.health);
    }

    [Fact]
    public void LivesStopAtMinusOne(){
        PlayerShip player = level.player;
        // With the UI off its Update never runs.
        level.ui.gameObject.SetActive(false);
        player.lives = 0;
        level.Run(1);
        player.TakeDamage(3);
        level.Run(150);
        player.TakeDamage(3);
        Assert.Equal(0, player.health);
        Assert.Equal(-1, player.lives);
    }
}
