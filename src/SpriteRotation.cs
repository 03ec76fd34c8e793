using UnityEngine;

public class SpriteRotation : MonoBehaviour
{
    public float speed;
    public float rotation;
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // Scaled by deltaTime, so speed is in degrees per second around z.
        rotation = speed * Time.deltaTime;
        transform.Rotate(new Vector3(0,0,rotation));
    }
    
}
