/*
 * Moves a shot along a sine wave around its spawn point at a constant horizontal speed. When it
 * touches a ship whose tag matches targetTag, it applies its damage, spawns a hit effect and
 * destroys itself. Changes to frequency are rebased into the phase in the same way as in the ship
 * classes.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float amplitude;
    public float frequency;
    float _frequency;
    float phase = 0f;
    float time = 0f;
    public float speed;
    float timer = 0f;
    float baseX = 0f;
    float baseY = 0f;
    public GameObject visualObject;
    public GameObject powerupVisual;
    public ParticleSystem hitSpawn;

    /// <summary>
    /// Only collisions with objects tagged this way do anything, and the check also requires the
    /// fixed tag "Enemy" or "Player".
    /// </summary>
    public string targetTag;

    /// <summary>
    /// PlayerShip sets this to its frequency when firing, while enemy shots keep their prefab
    /// value.
    /// </summary>
    public float damage;
    AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        _frequency = frequency;
        // Start runs after the spawner's setInitialPos, but spawners move the transform to the
        // same point first, so the two values agree.
        baseX = transform.position.x;
        baseY = transform.position.y;

        audioSource = GetComponent<AudioSource>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // This is an exact float comparison, so only a shot with damage exactly 4 shows the
        // powerup visual.
        if(damage == 4){
            powerupVisual.gameObject.SetActive(true);
        }else{
            powerupVisual.gameObject.SetActive(false);
        }

        timer += Time.deltaTime;

        if(frequency != _frequency)
            CalcNewFreq();
        //y = amplitude * sin( t * frequency + phase)
        //base on the current point
        //y = baseY + y
        float y = baseY + ((amplitude * Mathf.Sin(timer * _frequency + phase)));
        // x comes from elapsed time, so the sign of speed sets which way the shot travels from
        // baseX.
        float x = baseX + (timer * speed);
        transform.position = new Vector2(x, y);

    }

    private void CalcNewFreq(){
        //Using Formula 5 from Catlike Coding
        float precalc = ((timer * _frequency) + phase) % (2 * Mathf.PI);
        float secondcalc = ((timer * frequency) % (2 * Mathf.PI));
        phase = precalc - secondcalc;
        _frequency = frequency;
        
    }

    public void setInitialPos(float x, float y){
        baseX = x;
        baseY = y;
    }

    /// <summary>
    /// Contacts that do not match leave the shot alive and moving.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll){
        if(coll.gameObject.tag == "Enemy" && targetTag == "Enemy"){
            Debug.Log(coll);
            coll.transform.GetComponent<EnemyShip>().TakeDamage(damage);

            ParticleSystem spawnPart = Instantiate(hitSpawn);
            spawnPart.transform.position = transform.position;
            Destroy(transform.gameObject);
        }

        if(coll.gameObject.tag == "Player" && targetTag == "Player"){
            Debug.Log(coll);
            coll.transform.GetComponent<PlayerShip>().TakeDamage(damage);
            //spawn particles
            ParticleSystem spawnPart = Instantiate(hitSpawn);
            spawnPart.transform.position = transform.position;
            Destroy(transform.gameObject);
        }
    }
}
