using UnityEngine;

/// <summary>
/// Shared score total. EnemyShip adds scoreAdd on each kill, and UI_Display shows it.
/// </summary>
public class ScoreCounter : MonoBehaviour
{
    public int score;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
