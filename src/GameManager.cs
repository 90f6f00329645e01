/*
 * Pressing the restart button reloads the scene named loadSceneName and disables the assigned
 * PlayerCtrl when one is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public string loadSceneName;
    public PlayerCtrl script;

    void Update()
    {
        if (Input.GetButtonDown("重新开始"))
        {
            SceneManager.LoadScene(loadSceneName);
            if (script != null)
            {
                script.enabled = false;
            }

        }

    }
}
