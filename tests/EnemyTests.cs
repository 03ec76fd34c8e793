/*
 * Tests the first two enemies: waking, movement options, firing, death scoring, touch damage and
 * laser hits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyShipTests
{
    readonly Level level = new Level();

    static Projectile[] Lasers(string targetTag) => PlayerShipTests.Lasers(targetTag);

    [Fact]
    public void AnEnemyWakesInRangeThenFiresFromEveryPositionAndTakesThePlayerSpeed(){
        EnemyShip enemy = level.enemies[0];
        // With the player off, it neither collides nor fires, so every laser found here is the
        // enemy's.
        level.player.gameObject.SetActive(false);
        // By frame 80 the camera mid is near x 2.67 and the enemy at 12 still waits; by frame 100,
        // near 3.33, it moves and fires.
        level.Run(80);
        Assert.Equal(12, enemy.transform.position.x);
        Assert.Equal(0, enemy.transform.position.y);
        Assert.Empty(Lasers("Player"));

        level.Run(20);
        Assert.True(enemy.transform.position.x < 12);
        Assert.NotEqual(0, enemy.transform.position.y);
        Projectile[] lasers = Lasers("Player");
        Assert.Equal(2, lasers.Length);
        Assert.Equal(0.6f, lasers[0].transform.position.y - lasers[1].transform.position.y, 4);
        Assert.Equal(-1, enemy.speed);
        level.Run(100);
        Assert.Equal(2, enemy.speed);
        Assert.Equal(4, Lasers("Player").Length);
    }

    [Fact]
    public void SwapMovementDirectionsDriftsOnY(){
        EnemyShip enemy = level.enemies[0];
        enemy.swapMovementDirections = true;
        level.Run(150);
        Assert.InRange(enemy.transform.position.x, 11, 13);
        Assert.True(enemy.transform.position.y < -0.9f);
    }

    [Fact]
    public void MoveDisableFiresWithoutMoving(){
        EnemyShip enemy = level.enemies[0];
        enemy.moveDisable = true;
        level.Run(120);
        Assert.Equal(12, enemy.transform.position.x);
        Assert.Equal(0, enemy.transform.position.y);
        Assert.Equal(2, Lasers("Player").Length);
    }

    [Fact]
    public void AnEnemyBelowZeroHealthIsDeactivatedAndScores(){
        EnemyShip enemy = level.enemies[0];
        level.Run(1);
        enemy.TakeDamage(5);
        Assert.True(enemy.gameObject.activeSelf);
        Assert.Equal(0, level.score.score);
        // Health 5 minus 5 leaves 0 and the enemy alive; only going below zero deactivates it and
        // adds its 10 points.
        enemy.TakeDamage(0.5f);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(10, level.score.score);
    }

    [Fact]
    public void AnEnemyTouchingThePlayerDealsTouchDamage(){
        level.enemies[1].transform.position = new Vector2(-5, 0);
        level.Run(1);
        Assert.Equal(1, level.player.health);
    }

    [Fact]
    public void ALaserHitsItsTargetLeavesSparksAndIsDestroyed(){
        EnemyShip enemy = level.enemies[0];
        // Amplitude 0 keeps the enemy at y 0, in the path of the player's shot.
        enemy.amplitude = 0;
        level.Run(1, KeyCode.Z);
        level.Run(2);
        Assert.Single(Lasers("Enemy"));
        Assert.Equal(3, level.player.health);

        level.Run(150);
        // The one-damage laser left 4 of 5 health; the second particle system, beside the wave
        // display's, is the spark copy.
        Assert.Equal(4, enemy.health);
        Assert.Empty(Lasers("Enemy"));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Length);
    }

    [Fact]
    public void ThePowerupVisualShowsAtDamageFourOnly(){
        level.Run(1, KeyCode.Z);
        level.Run(1);
        Assert.False(Lasers("Enemy")[0].powerupVisual.activeSelf);
        level.Run(160, KeyCode.UpArrow);
        level.Run(1, KeyCode.Z);
        level.Run(1);
        // 160 frames of Up raise the frequency to its cap of 4, so the new shot does 4 damage; the
        // filter skips any older laser.
        Projectile laser = Lasers("Enemy").Single(l => l.damage == 4);
        Assert.True(laser.powerupVisual.activeSelf);
    }
}
