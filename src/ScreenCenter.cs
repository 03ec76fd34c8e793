using UnityEngine;

public class ScreenCenter : MonoBehaviour
{
    public float speed;
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // x equals elapsed time times speed and y stays at 0. For example, speed 2 after 3 s gives
        // x = 6.
        timer = timer + Time.deltaTime;

        float x = timer * speed;

        transform.position = new Vector2(x, 0);
    }
}
