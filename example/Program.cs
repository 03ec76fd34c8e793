/*
 * Feeds validated input lines to Level.Run and prints the player, score, UI, boss, enemy, laser
 * and wave state after each; a malformed line is reported and skipped without running frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each line of standard input is a frame count and the KeyCodes held during those frames, for
// example "600 UpArrow Z". A status line follows each; a loaded scene ends the run.
var level = new Level();
bool gameOver = false, levelComplete = false;
string line;
while((line = Console.ReadLine()) != null){
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if(words.Length == 0) continue;
    // Key names are matched exactly, so z is rejected; a bad frame count is still reported ahead
    // of a bad key.
    string wrong = words.Skip(1).FirstOrDefault(word => !Enum.IsDefined(typeof(KeyCode), word));
    if(!int.TryParse(words[0], out int frames)){
        Console.WriteLine("Not a frame count: " + words[0]);
        continue;
    }
    if(wrong != null){
        Console.WriteLine("Not a KeyCode: " + wrong);
        continue;
    }
    level.Run(frames, words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());

    PlayerShip player = level.player;
    UI_Display ui = level.ui;
    Vector3 wave = player.GetComponent<LineRenderer>().GetPosition(0);
    Console.WriteLine($"t {Time.time:0.00} | ship x {player.transform.position.x:0.00} y {player.transform.position.y:0.00} frequency {player.frequency:0.00} health {player.health} lives {player.lives} | score {level.score.score}"
        + $" | {ui.livesCounter.text}, {ui.healthCounter.text}, {ui.scoreCounter.text} | boss {level.boss.health} | enemies {level.enemies.Count(e => e.gameObject.activeSelf)}"
        + $" | lasers {UnityEngine.Object.FindObjectsOfType<Projectile>().Length} | wave ({wave.x:0.00}, {wave.y:0.00})");
    // The flag latches, so each end message prints once, on the first line after its text appears.
    if(!gameOver && (gameOver = ui.gameOverText.gameObject.activeSelf)) Console.WriteLine("Game over");
    if(!levelComplete && (levelComplete = ui.levelCompleteText.gameObject.activeSelf)) Console.WriteLine("Level complete");
    // The level has stopped and the scene is empty, so the rest of the input is left unread.
    if(SceneManager.loadedScene != null){
        Console.WriteLine("Scene loaded: " + SceneManager.loadedScene);
        return;
    }
}
