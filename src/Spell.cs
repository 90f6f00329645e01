/*
 * Shows, on three texts under the player's canvas, the character at index number of three
 * StreamingAssets files. On each key press, a letter matching none of the shown characters
 * advances number, steps the player toward spellInstance and shows the next characters; a match
 * moves it back with a step limit of speed * 10. number returns to 0 at the last index of any
 * file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Spell : MonoBehaviour
{
    Text text0;
    Text text1;
    Text text2;
    string[] text;
    string[] real;
    public float speed = 1;
    int number;
    string input;
    string output;
    Transform player;
    public Vector3 spellInstance;
    bool spellRight;

    void Start()
    {
        text = new string[3];
        real = new string[3];
        player = transform;

        //load file
        text[0] = File.ReadAllText(Path.Combine(Application.dataPath, "StreamingAssets/text0.txt"));
        text[1] = File.ReadAllText(Path.Combine(Application.dataPath, "StreamingAssets/text1.txt"));
        text[2] = File.ReadAllText(Path.Combine(Application.dataPath, "StreamingAssets/text2.txt"));

        text0 = player.Find("Canvas/Text0").gameObject.GetComponent<Text>();
        text1 = player.Find("Canvas/Text1").gameObject.GetComponent<Text>();
        text2 = player.Find("Canvas/Text2").gameObject.GetComponent<Text>();

        for (int i = 0; i < text.Length; i++)
        {
            real[i] = text[i].Substring(0, 1);
        }

        text0.text = text[0].Substring(0, 1);
        text1.text = text[1].Substring(0, 1);
        text2.text = text[2].Substring(0, 1);
    }

    void Update()
    {
        if (Input.anyKeyDown)
        {
            GetKeyDownCode();
            spellRight = WhenSpell(output, real);
            // Advancing also needs a single-character key name and room in every file for index
            // number + 1; e.g. files of length 5 let number reach at most 4.
            if (spellRight && input.Length == 1 && number < text[0].Length - 1 && number < text[1].Length - 1 && number < text[2].Length - 1)
            {
                number++;

                //跳跃
                transform.position = Vector3.MoveTowards(transform.position, transform.position + spellInstance, speed);

                for (int i = 0; i < text.Length; i++)
                {
                    real[i] = text[i].Substring(number, 1);
                }

                text0.text = text[0].Substring(number, 1);
                text1.text = text[1].Substring(number, 1);
                text2.text = text[2].Substring(number, 1);
            }
            else if (spellRight == false)
            {
                //后退
                transform.position = Vector3.MoveTowards(transform.position, transform.position - spellInstance, speed * 10);
            }
            // The shown characters are not refreshed on this wrap, so they stay on the last index
            // until the next advance shows index 1.
            if (number == text[0].Length - 1 || number == text[1].Length - 1 || number == text[2].Length - 1)
            {
                number = 0;
            }
        }

    }

    /// <summary>
    /// True when play matches none of the three characters; == is case-sensitive, so a file letter
    /// 'a' never equals the key name 'A'.
    /// </summary>
    bool WhenSpell(string play, string[] real)
    {
        foreach (string textKey in real)
        {
            if (play == textKey)
            {
                return false;
            }
        }
        return true;
    }

    void GetKeyDownCode()
    {
        foreach (KeyCode kcode in System.Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKeyDown(kcode))
            {
                // Single-character KeyCode names include the letter keys, as uppercase A–Z; other
                // keys leave output at its previous letter, which Update still judges and can push
                // back on.
                input = kcode.ToString();
                if (input.Length == 1)
                {
                    output = input.Substring(0, 1);
                }
            }
        }
    }

    KeyCode getKeyDownCode()
    {
        if (Input.anyKeyDown)
        {
            foreach (KeyCode kcode in System.Enum.GetValues(typeof(KeyCode)))
            {
                if (Input.GetKeyDown(kcode))
                {
                    Debug.Log(kcode.ToString());
                    return kcode;
                }
            }
        }
        return KeyCode.None;
    }
}
