/*
 * Each frame moves the assigned camera object to the x and y of the object named Player, keeping
 * the camera's own z.
 */
using UnityEngine;

public class Camera : MonoBehaviour
{
    public GameObject camera;
    GameObject player;
    float x;
    float y;
    Vector3 toPlayer;

    private void Start()
    {
        player = GameObject.Find("Player");
    }
    private void Update()
    {
        x = player.transform.position.x;
        y = player.transform.position.y;
        toPlayer = new Vector3(x, y, camera.transform.position.z);
        camera.transform.position = toPlayer;
    }
}
