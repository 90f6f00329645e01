/*
 * A pickup that, when the object named Player enters its trigger, enables PlayerCtrl and disables
 * Spell on that player, rewrites the prompt and the three canvas letters, then destroys itself.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class Banana : MonoBehaviour
{
    public PlayerCtrl script;
    public Spell spellScript;
    GameObject banana;
    Text text;
    Text text0;
    Text text1;
    Text text2;
    void Start()
    {
        // Start looks up every reference by name, so Player, Text and the three Canvas texts must
        // already exist in the scene.
        script = GameObject.Find("Player").GetComponent<PlayerCtrl>();
        spellScript = GameObject.Find("Player").GetComponent<Spell>();
        text = GameObject.Find("Text").GetComponent<Text>();
        banana = gameObject;

        text0 = GameObject.Find("Canvas/Text0").GetComponent<Text>();
        text1 = GameObject.Find("Canvas/Text1").GetComponent<Text>();
        text2 = GameObject.Find("Canvas/Text2").GetComponent<Text>();

    }

    void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.name == "Player")
        {
            script.enabled = true;
            spellScript.enabled = false;
            text.text = "使用你学过的教程向右冲刺！";
            text0.text = "GET";
            text1.text = "THE";
            text2.text = "PIPIS";
            Destroy(banana);

        }

    }

}
