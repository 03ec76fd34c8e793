/*
 * Checks the UI through both endings and the title load, the camera mid, the sprite, the dotted
 * wave and the player's wave line; xUnit builds a new instance, hence a fresh Level, for each
 * test.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DisplayTests
{
    readonly Level level = new Level();

    [Fact]
    public void TheUiCountsThenGameOverLoadsTheTitleScreen(){
        UI_Display ui = level.ui;
        level.Run(1);
        Assert.Equal("X 2", ui.livesCounter.text);
        Assert.Equal("Health: 3", ui.healthCounter.text);
        Assert.Equal("Score: 0", ui.scoreCounter.text);

        // Without keys the test expects game over, no lives and the title scene well before 6000
        // frames.
        level.Run(6000);
        Assert.True(ui.gameOverText.gameObject.activeSelf);
        Assert.False(ui.levelCompleteText.gameObject.activeSelf);
        Assert.Equal("X 0", ui.livesCounter.text);
        Assert.False(level.player.gameObject.activeSelf);
        Assert.Equal("TitleScreen", SceneManager.loadedScene);
    }

    [Fact]
    public void KillingTheBossCompletesTheLevelAndLoadsTheTitleScreen(){
        UI_Display ui = level.ui;
        level.Run(6000, KeyCode.UpArrow, KeyCode.Z);
        Assert.True(ui.levelCompleteText.gameObject.activeSelf);
        Assert.False(ui.gameOverText.gameObject.activeSelf);
        Assert.Equal("Score: 160", ui.scoreCounter.text);
        Assert.Equal("TitleScreen", SceneManager.loadedScene);
    }

    [Fact]
    public void TheTitleScreenWaitsForSceneTimer(){
        level.Run(1);
        // 21 is over the boss's health of 20; the title scene is expected to stay unloaded for 299
        // more frames and to be loaded within 301.
        level.boss.TakeDamage(21);
        level.Run(299);
        Assert.Null(SceneManager.loadedScene);
        level.Run(2);
        Assert.Equal("TitleScreen", SceneManager.loadedScene);
    }

    [Fact]
    public void TheCameraMidScrollsAtItsSpeed(){
        level.Run(90);
        // 90 frames of 1/60 s at speed 2 give x 3; three decimals allow for the summed float
        // steps.
        Assert.Equal(3, level.cameraMid.transform.position.x, 3);
        Assert.Equal(0, level.cameraMid.transform.position.y);
    }

    [Fact]
    public void TheSpriteSpinsAtSpeedDegreesASecond(){
        level.Run(60);
        Assert.Equal(90, level.sprite.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void TheDottedWaveFollowsTheSineAndDrawsItsShape(){
        level.Run(30);
        Transform emitter = level.waveDisplay.transform;
        // The emitter rides the sine: x is time times speed 2, y is amplitude 0.5 times sin(time
        // times frequency 2).
        Assert.Equal(Time.time * 2, emitter.position.x, 4);
        Assert.Equal(0.5 * Math.Sin(Time.time * 2), emitter.position.y, 4);
        var points = new ParticleSystem.Particle[20];
        Assert.Equal(10, level.waveDisplay.GetComponent<ParticleSystem>().GetParticles(points));
        Assert.Equal(1, points[9].position.x, 4);
        // Point i sits at x i/9, so ten points span one length: point 9 at x 1, point 4 at height
        // 0.5 sin(8/9).
        Assert.Equal(0.5 * Math.Sin(2 * 4 / 9f), points[4].position.y, 4);
        Assert.All(points[..10], p => Assert.True(p.startSize > 0 && p.startColor.a > 0));
    }

    [Fact]
    public void TheDottedWaveDrawsLengthWaves(){
        level.waveDisplay.length = 2;
        level.Run(30);
        var points = new ParticleSystem.Particle[30];
        Assert.Equal(20, level.waveDisplay.GetComponent<ParticleSystem>().GetParticles(points));
        Assert.Equal(0.5 * Math.Sin(2 * 19 / 9f), points[19].position.y, 4);
    }

    [Fact]
    public void TheWaveLineShowsThePlayersWaveAhead(){
        level.Run(30, KeyCode.UpArrow);
        PlayerShip player = level.player;
        float frequency = player.GetFrequency();
        Vector3 point = player.GetComponent<LineRenderer>().GetPosition(3);
        // After 30 frames of Up the frequency is 1.6, so point 3 lies 2.56 behind and 1.92 ahead
        // of the ship, at x minus 0.64.
        Assert.Equal(player.transform.position.x - frequency * 1.6f + 0.4f * 3 * frequency, point.x, 4);
        Assert.Equal(Math.Sin(player.timer * frequency + player.GetPhase() + 0.4f * 3), point.y, 4);
    }
}
