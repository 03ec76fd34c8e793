/*
 * Refreshes the lives, health and score texts every frame and watches for either the player's
 * lives or the boss's health falling below zero. Either event starts a countdown of sceneTimer
 * seconds, after which it calls TitleScreen on the SceneChange on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Display : MonoBehaviour
{
    public PlayerShip player;
    public ScoreCounter score;
    public EnemyShip boss;
    public Text livesCounter;
    public Text healthCounter;
    public Text scoreCounter;
    public Text gameOverText;
    public Text levelCompleteText;
    public SceneChange sceneChanger;
    public bool sceneShift;
    public float sceneTimer = 5;
    // Start is called before the first frame update
    void Start()
    {
        sceneChanger = GetComponent<SceneChange>();
    }

    // Update is called once per frame
    void Update()
    {
        livesCounter.text = "X " + player.lives;
        healthCounter.text = "Health: " + player.health;
        scoreCounter.text = "Score: " + score.score;
        if(player.lives < 0){
            gameOverText.gameObject.SetActive(true);
            player.gameObject.SetActive(false);
            // Lives end at -1 on game over, so the counter is shown as 0 instead.
            livesCounter.text = "X 0";
            sceneShift = true;
        }

        if(boss.health < 0){
            levelCompleteText.gameObject.SetActive(true);
            sceneShift = true;
        }
        // sceneShift is never cleared once set, so the countdown keeps running once either end
        // condition has occurred.
        if(sceneShift){
            sceneTimer -= Time.deltaTime;
            if(sceneTimer <= 0){
                sceneChanger.TitleScreen();
            }
        }
    }
}
