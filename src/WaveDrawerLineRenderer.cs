/*
 * Draws the player's current sine wave with a LineRenderer and rebuilds every vertex each frame
 * from the ship's timer, phase, frequency and amplitude.
 */
using UnityEngine;

// Wave displayer that draws to finite stat points
[RequireComponent (typeof(LineRenderer))]
public class WaveDrawerLineRenderer : MonoBehaviour
{
    public int numOfVerts;
    private LineRenderer LR;
    float baseY;
    float baseX;
    public PlayerShip ship;
    public float xOffset = 0.4f;

    // Start is called before the first frame update
    void Start()
    {
        // PlayerShip must be on this same object, and reCalcWave fetches it again.
        ship = GetComponent<PlayerShip>();
        LR = GetComponent<LineRenderer>();
        lineInit();
    }

    void lineInit(){
        LR.numPositions = numOfVerts;
        for(int i = 0; i < numOfVerts; i++){
            LR.SetPosition(i, new Vector3(xOffset * i, 0, 0));
        }
    }

    // Update is called once per frame
    void Update()
    {
        baseY = transform.position.y;
        baseX = transform.position.x;
        reCalcWave();
    }

    void reCalcWave(){
        PlayerShip playerShip = GetComponent<PlayerShip>();
        float phase = playerShip.GetPhase();
        for(int i = 0; i < numOfVerts; i++){
            // Example: with frequency 2, amplitude 1 and xOffset 0.4, the line starts 3.2 left of
            // the ship and its vertices sit 0.8 apart, each 0.4 radians further along the sine.
            float y = Mathf.Sin((ship.timer * playerShip.GetFrequency())+ phase + (xOffset * i)) * playerShip.amplitude;
            LR.SetPosition(i, new Vector3(baseX - (playerShip.GetFrequency() * playerShip.amplitude * 1.6f) + (xOffset * i * playerShip.GetFrequency()), y, 0));
        }
    }
}
