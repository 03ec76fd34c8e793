/*
 * Drives an enemy that stays idle until the camera reference comes within range. Once in range it
 * moves along a sine path, fires volleys from every firing point on a reload timer, and takes
 * projectile damage until it deactivates and adds its score. Changes to frequency are folded into
 * a phase offset so the path stays continuous. Start must run before Update so that the base
 * position and score counter are captured.
 */
using UnityEngine;

public class EnemyShip : MonoBehaviour
{
    public float amplitude;
    public float frequency;
    /// <summary>
    /// This holds the frequency actually in use. The public frequency is a target that CalcNewFreq
    /// copies over while keeping the path continuous.
    /// </summary>
    float _frequency;
    float phase = 0f;
    float time = 0f;
    public float speed;
    float timer = 0f;
    /// <summary>
    /// These hold the spawn position captured in Start. The sine axis oscillates around one of them
    /// while the other axis accumulates in xPos or yPos.
    /// </summary>
    float baseX = 0f;
    float baseY = 0f;
    float offsetX = 0f;
    float offsetY = 0f;
    public float horMoveSpeed;
    public float frequencyShiftSpeed;
    public float offsetXLeftLimit;
    public float offsetXRightLimit;
    public float minFrequency;
    public float maxFrequency;
    public Projectile laser;
    public float health;
    /// <summary>
    /// When this is set, the sine drives x and speed drives y, instead of the reverse.
    /// </summary>
    public bool swapMovementDirections;
    public float minY;
    public float maxY;
    float xPos;
    float yPos;
    //NEW CODE FOR MORE THAN ONE FIRING POINT
    public bool firing;
    public Transform[] firingPositions;
    public float reloadTime;
    public float reloadTimer = 0f;
    /// <summary>
    /// The enemy acts only while its x is at most 9 + xBuffer ahead of this transform.
    /// </summary>
    public Transform cameraMid;
    public float xBuffer;
    public bool Boss;
    public float playerSpeed;
    /// <summary>
    /// This keeps the enemy still, but it still fires once it is in range.
    /// </summary>
    public bool moveDisable;
    public float touchDamage;
    ScoreCounter scoreCounter;

    public int scoreAdd;

    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        scoreCounter = FindObjectOfType<ScoreCounter>();
        _frequency = frequency;
        baseX = transform.position.x;
        baseY = transform.position.y;
        xPos = baseX;
        yPos = baseY;
        
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Example: with the camera at 0 and xBuffer at 1, an enemy at 10.5 gives 10.5 > 10, so
        // nothing runs and reloadTimer does not change. At 9.8 the enemy moves and fires.
        if(transform.position.x - cameraMid.position.x <= 9 + xBuffer && !moveDisable){
            timer += Time.deltaTime;
            if(frequency != _frequency)
            CalcNewFreq();
            //y = amplitude * sin( t * frequency + phase)
            //base on the current point
            //y = baseY + y
            if(!swapMovementDirections){
                // Travel accumulates in xPos, so speed can change mid-flight without a jump.
                // Meanwhile y is recomputed from baseY every frame.
                yPos = baseY + ((amplitude * Mathf.Sin(timer * _frequency + phase)));
                xPos = xPos + (speed * Time.deltaTime);
                transform.position = new Vector2(xPos, yPos);
            }else{
                xPos = baseX + Mathf.Sin(timer * _frequency + phase) * amplitude;
                yPos = yPos + (speed * Time.deltaTime);
                transform.position = new Vector2(xPos, yPos);
            }
            
            
            
            
            
            // reloadTimer counts down only while the enemy is in range, so when it starts at 0 the
            // first volley fires on the first in-range frame.
            reloadTimer = reloadTimer - Time.deltaTime;
            if(firing && reloadTimer <= 0){
                // Each volley spawns one projectile per firing position and plays a single sound.
                // setInitialPos gives each projectile its own sine base.
                foreach (var pos in firingPositions)
                {
                    Projectile las = Instantiate(laser);
                    las.transform.position = pos.position;
                    las.setInitialPos(pos.position.x, pos.position.y);
                    
                }
                audioSource.Play();
                //adjust to rate of fire
                reloadTimer = reloadTime;
            }
        }else if(transform.position.x - cameraMid.position.x <= 9 + xBuffer && moveDisable){
            reloadTimer = reloadTimer - Time.deltaTime;
            if(firing && reloadTimer <= 0){
                foreach (var pos in firingPositions)
                {
                    Projectile las = Instantiate(laser);
                    las.transform.position = pos.position;
                    las.setInitialPos(pos.position.x, pos.position.y);
                    
                }
                audioSource.Play();
                //adjust to rate of fire
                reloadTimer = reloadTime;
            }
        }if(transform.position.x - cameraMid.position.x <= 6.7 && !moveDisable){
            speed = playerSpeed;
        }
    }

    /// <summary>
    /// The phase is picked so that timer * frequency + phase equals the old argument modulo 2π.
    /// For example, at a timer of 2 s, going from 1 to 1.5 with phase 0 gives phase = 2 - 3 = -1,
    /// and 2 * 1.5 - 1 = 2.
    /// </summary>
    private void CalcNewFreq(){
        //Using Formula 5 from Catlike Coding
        float precalc = ((timer * _frequency) + phase) % (2 * Mathf.PI);
        float secondcalc = ((timer * frequency) % (2 * Mathf.PI));
        phase = precalc - secondcalc;
        _frequency = frequency;
        
    }
    /// <summary>
    /// Projectile hits call this. Death needs health strictly below zero, so an enemy at exactly 0
    /// stays active. Deactivating the object stops its Update, and UI_Display applies the same
    /// health &lt; 0 test to the boss.
    /// </summary>
    public void TakeDamage(float damage){
        health -= damage;
        if(health < 0){
            scoreCounter.score += scoreAdd;
            transform.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Contact damage goes through PlayerShip.TakeDamage, whose own damage delay limits how often
    /// it lands.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll){
        if(coll.gameObject.tag == "Player"){
            Debug.Log(coll);
            coll.transform.GetComponent<PlayerShip>().TakeDamage(touchDamage);
        }
    }
}
