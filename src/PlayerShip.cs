/*
 * Runs the player ship, which moves right at a constant speed along a sine wave. The up and down
 * keys shift the wave's frequency, and left and right nudge the ship within fixed limits. Each
 * shot uses the current frequency as its damage and as a third of its reload time, so faster waves
 * hit harder but fire more slowly. Damage is rate-limited and switches visuals by size, and
 * running out of health starts a flashing respawn period that costs a life. The phase and
 * frequency are exposed so that a wave drawer can trace the same curve.
 */
using UnityEngine;

public class PlayerShip : MonoBehaviour
{
    public float amplitude;
    public float frequency;
    float _frequency;
    float phase = 0f;
    float time = 0f;
    public float speed;
    /// <summary>
    /// This is public because WaveDrawerLineRenderer reads it, so the drawn line and the ship share
    /// one time base.
    /// </summary>
    public float timer = 0f;
    float baseX = 0f;
    float baseY = 0f;
    float offsetX = 0f;
    public float horMoveSpeed;
    public float frequencyShiftSpeed;
    public float offsetXLeftLimit;
    public float offsetXRightLimit;
    public float minFrequency;
    public float maxFrequency;
    public Projectile laser;
    public GameObject shield;
    public GameObject shipNormal;
    public GameObject shipDamaged;
    /// <summary>
    /// A hit at or above shieldMin leaves the shield shown, and a hit at or above normalMin leaves
    /// shipNormal shown.
    /// </summary>
    public float shieldMin;
    public float normalMin;
    public float health;
    public float reloadTimer = 0f;
    public float damageDelay;
    public float damageTimer;
    public int lives;
    public float deathDelay;
    float deathTimer;
    /// <summary>
    /// This is true from losing a life until respawning, and it blocks both damage and firing.
    /// </summary>
    bool deathPeriod;
    public float deathFlashPeriod;
    public float deathFlashTimer;
    AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        _frequency = frequency;
        baseX = transform.position.x;
        baseY = transform.position.y;

        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // All countdown timers tick first, so the checks below see this frame's values.
        timer += Time.deltaTime;
        damageTimer -= Time.deltaTime;
        deathTimer -= Time.deltaTime;
        reloadTimer -= Time.deltaTime;
        deathFlashTimer -= Time.deltaTime;

        // On respawn after deathDelay, health resets to a fixed 3 and all three visuals come back.
        if(deathTimer <= 0 && deathPeriod){
            health = 3f;
            shipDamaged.SetActive(true);
            shipNormal.SetActive(true);
            shield.SetActive(true);
            deathPeriod = false;
        }

        // While dead, shipNormal and shield toggle together every deathFlashPeriod seconds.
        if(deathPeriod && deathTimer > 0 && deathFlashTimer < 0){
            if(shipNormal.activeSelf){
                shipNormal.SetActive(false);
                shield.SetActive(false);
            }else{
                shipNormal.SetActive(true);
                shield.SetActive(true);
            }
            deathFlashTimer = deathFlashPeriod;
        }




        // The offset moves by horMoveSpeed on each frame the key is held and is then clamped, so
        // an overshoot is pulled back to the limit in the same frame.
        if(Input.GetKey(KeyCode.LeftArrow) && offsetX > offsetXLeftLimit){
            offsetX = offsetX - horMoveSpeed;
        }
        if(offsetX < offsetXLeftLimit){
            offsetX = offsetXLeftLimit;
        }

        if(Input.GetKey(KeyCode.RightArrow) && offsetX < offsetXRightLimit){
            offsetX = offsetX + horMoveSpeed;
        }
        if(offsetX > offsetXRightLimit){
            offsetX = offsetXRightLimit;
        }


        // Frequency is stepped and clamped into [minFrequency, maxFrequency] in the same way.
        if(Input.GetKey(KeyCode.DownArrow) && frequency > minFrequency){
            frequency = frequency - frequencyShiftSpeed;
        }
        if(frequency < minFrequency){
            frequency = minFrequency;
        }

        if(Input.GetKey(KeyCode.UpArrow) && frequency < maxFrequency){
            frequency = frequency + frequencyShiftSpeed;
        }
        if(frequency > maxFrequency){
            frequency = maxFrequency;
        }

        // Example: at frequency 3 a shot does 3 damage and the next waits 1 s, while at 1.5 a shot
        // does 1.5 and the next waits 0.5 s. A Projectile with damage exactly 4 shows its powerup
        // visual.
        if(!deathPeriod && Input.GetKey(KeyCode.Z) && reloadTimer <= 0){
            Projectile las = Instantiate(laser);
            las.transform.position = transform.position;
            las.setInitialPos(transform.position.x, transform.position.y);
            las.damage = frequency;
            audioSource.Play();
            //adjust to rate of fire
            reloadTimer = frequency / 3;
        }
        
        // The phase is rebased before the position is computed, so the new frequency continues
        // from the current point on the curve.
        if(frequency != _frequency)
            CalcNewFreq();

        float y = baseY + ((amplitude * Mathf.Sin(timer * _frequency + phase)));
        // x is absolute from baseX and timer, so offsetX is a displacement rather than a velocity.
        // LifeLost resets it to 0.
        float x = baseX + (timer * speed) + offsetX;
        transform.position = new Vector2(x, y);

    }

    private void CalcNewFreq(){
        //Using Formula 5 from Catlike Coding
        float precalc = ((timer * _frequency) + phase) % (2 * Mathf.PI);
        float secondcalc = ((timer * frequency) % (2 * Mathf.PI));
        phase = precalc - secondcalc;
        _frequency = frequency;
        
    }
    /// <summary>
    /// These return the phase and frequency in use, which WaveDrawerLineRenderer needs in order to
    /// match the ship's curve.
    /// </summary>
    public float GetPhase(){
        return phase;
    }
    public float GetFrequency(){
        return _frequency;
    }

    /// <summary>
    /// Example: with shieldMin 2 and normalMin 3, a hit of 2.5 hides shipNormal but shows the
    /// shield. A hit within damageDelay of the previous one, or during the death period, is ignored
    /// entirely.
    /// </summary>
    public void TakeDamage(float damage){
        if(damageTimer <= 0 && !deathPeriod){
        health -= damage;
        damageTimer = damageDelay;

        if(damage < shieldMin){
            shield.SetActive(false);
        }else{
            shield.SetActive(true);
        }
        if(damage < normalMin){
            shipNormal.SetActive(false);
        }else{
            shipNormal.SetActive(true);
        }

        if(health <= 0){
            LifeLost();
        }
        }
    }
    /// <summary>
    /// Lives stop decreasing at -1. UI_Display treats lives below 0 as game over, so losing a life
    /// with lives at 0 ends the game.
    /// </summary>
    private void LifeLost(){
        deathTimer = deathDelay;
        deathTimer -= Time.deltaTime;
        deathPeriod = true;
        shipDamaged.SetActive(false);
        offsetX = 0;
        if(lives < 0){

        }else{
            lives -= 1;
        }
    }
}
