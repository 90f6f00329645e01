/*
 * Loads the scene named nextScene as soon as the object named Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToNext : MonoBehaviour
{
    public string nextScene;

    void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.name == "Player")
        {
            SceneManager.LoadScene(nextScene);
        }

    }
}
