/*
 * Drives a Rigidbody2D from left-mouse drags: while held, horizontal axis input pushes x velocity,
 * capped at ±maxSpeed; on release while grounded, an upward drag sets y velocity to jump.
 */
using UnityEngine;

public class PlayerCtrl : MonoBehaviour
{
    Rigidbody2D body;
    public int speed = 1;
    public int jump = 1;
    public Vector2 vec;
    public float mouseTimer;
    public int maxSpeed = 10;
    Vector2 startPoint;
    Vector2 endPoint;
    Vector2 goingUp;
    public bool canJump;
    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            canJump = true;
        }
    }

    void Move()
    {

        if (Input.GetMouseButtonDown(0))
        {
            startPoint = Input.mousePosition;
            mouseTimer = Time.unscaledTime;
        }

        if (Input.GetMouseButton(0))
        {
            vec = body.velocity;
            // Input is added only in the first second of a hold, measured in unscaled time; the
            // clamp still runs afterwards.
            if (Time.unscaledTime - mouseTimer <= 1)
            {
                // A negative product means input opposes motion, e.g. axis -1 with vec.x 5, so x
                // restarts from 0.
                if (Input.GetAxis("水平移动") * vec.x < 0)
                {
                    vec.x = 0;
                }
                vec.x += Input.GetAxis("水平移动") * speed;

            }
            if (vec.x >= maxSpeed)
            {
                vec.x = maxSpeed;
            }
            if (vec.x <= -maxSpeed)
            {
                vec.x = -maxSpeed;
            }
            body.velocity = vec;
        }

        if (Input.GetMouseButtonUp(0) && (canJump == true))
        {
            vec = body.velocity;
            endPoint = Input.mousePosition;
            goingUp = endPoint - startPoint;
            // A drag of (10, 40) jumps; (50, 40) does not. canJump is cleared either way.
            if (goingUp.y > goingUp.x && goingUp.y > 0)
            {
                vec.y = jump;
            }
            body.velocity = vec;
            canJump = false;
        }
    }

}
