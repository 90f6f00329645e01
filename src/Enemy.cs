/*
 * Slides this object each frame toward the x of the object named Next, holding its starting y and
 * z; touching Player hides the player's sprite, removes its collider and shows a red restart
 * prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    Transform enemy;
    Vector3 end;
    public float speed;
    public GameObject script;
    Text text;
    SpriteRenderer play;

    // Start is called before the first frame update
    void Start()
    {
        enemy = transform;
        end.y = transform.position.y;
        end.z = transform.position.z;
        end.x = GameObject.Find("Next").transform.position.x;
        text = GameObject.Find("Text").GetComponent<Text>();
        play = GameObject.Find("Player").GetComponent<SpriteRenderer>();

    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, end, speed);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Player")
        {
            play.enabled = false;
            // Destroy receives the Collider2D, so only that component is removed; the Player
            // GameObject remains.
            Destroy(other);
            text.text = "<color=red>按~(`)重新开始</color>";
        }

    }
}
