/*
 * Runs a two-player race along x: camera1 and camera2 follow player1 and player2, and the main
 * camera sits midway between them. Each W/A/S/D press moves player1 and each J/I/K/L press moves
 * player2, forward unless it repeats the other side's last direction. A player wins by getting
 * more than maxDistance ahead, or, once the countdown ends, by holding a mouse button; any win
 * disables this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class PVPSpell : MonoBehaviour
{
    public GameObject mainCamera;
    public GameObject camera1;
    public GameObject camera2;
    Vector3 toPlayer1;
    Vector3 toPlayer2;
    Vector3 toHalf;
    public Text text1;
    public Text text2;
    /// <summary>
    /// These hold the last direction picked with J/I/K/L and with W/A/S/D; both start as '\0', so
    /// the first press on each side never matches and always moves forward.
    /// </summary>
    char banText1;
    char banText2;
    public Transform player1;
    public Transform player2;
    public float rightSpeed;
    public float leftSpeed;
    float timer;
    public float endTime;
    public float maxDistance;
    public Text timeText;
    float lastTime;

    // Start is called before the first frame update
    void Start()
    {
        timer = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        toPlayer1 = new Vector3(player1.position.x, player1.position.y, camera1.transform.position.z);
        camera1.transform.position = toPlayer1;
        toPlayer2 = new Vector3(player2.position.x, player2.position.y, camera2.transform.position.z);
        camera2.transform.position = toPlayer2;
        // Only x follows the players: with player1 at x 4 and player2 at x -2, the main camera
        // goes to x 1.
        toHalf = new Vector3((player1.position.x + player2.position.x) / 2, mainCamera.transform.position.y, mainCamera.transform.position.z);
        mainCamera.transform.position = toHalf;

        // Seconds left: with endTime 30 and Start at Time.time 2, at Time.time 12 this is 30 - 10
        // = 20, shown as 20.00.
        lastTime = endTime - (Time.time - timer);
        if (lastTime > 0)
        {
            timeText.text = "还剩" + string.Format("{0:f2}", lastTime) + "秒";
        }
        else if (lastTime <= 0)
        {
            timeText.text = "抢鼠标！";
            // If both buttons are held in one frame, player 2's text is written last and stays;
            // disabling stops later frames, but the rest of this call still runs.
            if (Input.GetMouseButton(0))
            {
                timeText.text = "玩家1胜利！\n 按`重新开始";
                enabled = false;
            }
            if (Input.GetMouseButton(1))
            {
                timeText.text = "玩家2胜利！\n 按`重新开始";
                enabled = false;
            }
        }

        // With maxDistance 10, player1 at x 12 and player2 at x 1 gives 11 > 10, so player 1 wins.
        if (player1.position.x - player2.position.x > maxDistance)
        {
            timeText.text = "玩家1胜利！\n 按`重新开始";
            enabled = false;
        }
        if (player2.position.x - player1.position.x > maxDistance)
        {
            timeText.text = "玩家2胜利！\n 按`重新开始";
            enabled = false;
        }

        // A W/A/S/D press shows its arrow in text2 and records it; player1 then steps back by
        // leftSpeed if J/I/K/L last chose that same arrow, else forward by rightSpeed.
        if (Input.GetKeyDown(KeyCode.A))
        {
            text2.text = "←";
            banText2 = '←';
            if (banText1 == '←')
            {
                // Assigning a Vector2 sets z to 0.
                player1.position = new Vector2(player1.position.x - leftSpeed, player1.position.y);
            }
            else
            {
                player1.position = new Vector2(player1.position.x + rightSpeed, player1.position.y);
            }
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            text2.text = "↑";
            banText2 = '↑';
            if (banText1 == '↑')
            {
                player1.position = new Vector2(player1.position.x - leftSpeed, player1.position.y);
            }
            else
            {
                player1.position = new Vector2(player1.position.x + rightSpeed, player1.position.y);
            }
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            text2.text = "↓";
            banText2 = '↓';
            if (banText1 == '↓')
            {
                player1.position = new Vector2(player1.position.x - leftSpeed, player1.position.y);
            }
            else
            {
                player1.position = new Vector2(player1.position.x + rightSpeed, player1.position.y);
            }
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            text2.text = "→";
            banText2 = '→';
            if (banText1 == '→')
            {
                player1.position = new Vector2(player1.position.x - leftSpeed, player1.position.y);
            }
            else
            {
                player1.position = new Vector2(player1.position.x + rightSpeed, player1.position.y);
            }
        }

        // J/I/K/L mirror this: they write text1 and banText1 and move player2, judged against the
        // last W/A/S/D arrow.
        if (Input.GetKeyDown(KeyCode.J))
        {
            text1.text = "←";
            banText1 = '←';
            if (banText2 == '←')
            {
                player2.position = new Vector2(player2.position.x - leftSpeed, player2.position.y);
            }
            else
            {
                player2.position = new Vector2(player2.position.x + rightSpeed, player2.position.y);
            }
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            text1.text = "↑";
            banText1 = '↑';
            if (banText2 == '↑')
            {
                player2.position = new Vector2(player2.position.x - leftSpeed, player2.position.y);
            }
            else
            {
                player2.position = new Vector2(player2.position.x + rightSpeed, player2.position.y);
            }
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            text1.text = "↓";
            banText1 = '↓';
            if (banText2 == '↓')
            {
                player2.position = new Vector2(player2.position.x - leftSpeed, player2.position.y);
            }
            else
            {
                player2.position = new Vector2(player2.position.x + rightSpeed, player2.position.y);
            }
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            text1.text = "→";
            banText1 = '→';
            if (banText2 == '→')
            {
                player2.position = new Vector2(player2.position.x - leftSpeed, player2.position.y);
            }
            else
            {
                player2.position = new Vector2(player2.position.x + rightSpeed, player2.position.y);
            }
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            // Both arrow texts take their next state from text1, so they stay shown or hidden
            // together.
            if (text1.enabled == true)
            {
                text1.enabled = false;
                text2.enabled = false;
            }
            else
            {
                text1.enabled = true;
                text2.enabled = true;
            }
        }
    }
}
