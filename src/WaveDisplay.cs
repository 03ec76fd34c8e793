using System;
using UnityEngine;
using Random = UnityEngine.Random;

// Wave displayer that draws to dotted line from point in game
public class WaveDisplay : MonoBehaviour
{
    /// <summary>
    /// The number of particles in each of the length waves of the dotted wave.
    /// </summary>
    public int resolution = 10;

    public int length;
    int currentResolution;

    ParticleSystem particles;



    ParticleSystem.Particle[] points;

    public float amplitude;
    public float frequency;
    float _frequency;
    float phase = 0f;
    float time = 0f;
    public float speed;
    public PlayerShip ship;

    // Start is called before the first frame update
    void Start()
    {
        _frequency = frequency;
        particles = GetComponent<ParticleSystem>();
        CreatePoints();
        
    }

    // Update is called once per frame
    void Update()
    {
        if(frequency != _frequency){
            CalcNewFreq();
            CreatePoints();
        }

        // The emitter itself follows the sine wave over Time.time.
        float y = amplitude * Mathf.Sin(Time.time * _frequency + phase);
        float x = (Time.time * speed);

        transform.position = new Vector2(x, y);



        for (int i = 0; i < points.Length; i++)
        {
            // Each point's y comes from its own local x, so the dots draw one shape that shifts
            // with phase.
            Vector3 currentPoint = points[i].position;
            currentPoint.y = amplitude * Mathf.Sin((currentPoint.x * _frequency + phase));
            points[i].position = currentPoint;
        }
        particles.SetParticles(points, points.Length);
    }

    private void CreatePoints () {
        currentResolution = resolution;
        points = new ParticleSystem.Particle[resolution * length];
        // Points are spread evenly, resolution of them over 0..1. For example, resolution 10 gives a
        // spacing of 1/9.
        float increment = 1f / (resolution - 1);
        float num = resolution * length;
        for (int i = 0; i < num; i++) { // Amount of waves
            float currentPos = i * increment; // local position
            points[i].position = new Vector3(currentPos, 0f, 0f); // local position
            points[i].startSize = 0.1f;
            points[i].startColor = new Color32(255, 255, 255, 255);
            // SetParticles runs each frame, so a second of lifetime keeps the points alive.
            points[i].remainingLifetime = 1f;
        }
    }
    
    /// <summary>
    /// Time.time is also the clock the emitter's wave uses, so its argument is kept at the switch.
    /// </summary>
    private void CalcNewFreq(){
        //Using Formula 5 from Catlike Coding
        float precalc = ((Time.time * _frequency) + phase) % (2 * Mathf.PI);
        float secondcalc = ((Time.time * frequency) % (2 * Mathf.PI));
        phase = precalc - secondcalc;
        _frequency = frequency;
        
    }

    static float Linear (float x) => x;

    static float Exponential (float x) => x * x;

    /// <summary>
    /// Maps 0..1 onto a parabola that is 0 at x = 0.5 and 1 at both ends.
    /// </summary>
    static float Parabola (float x) {
        x = 2f * x - 1f;
        return x * x;
    }

    static float Sine (float x) {
        return 0.5f + 0.5f * Mathf.Sin(2*Mathf.PI * x + Time.timeSinceLevelLoad); // 0-1
    }
}
