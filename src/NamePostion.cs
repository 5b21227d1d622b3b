using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Name label over a snake's head (head child 1). The ranking shows this object's name.
/// </summary>
public class NamePostion : MonoBehaviour
{
    void Awake()
    {
        // The player's label carries the name typed in the menu; the AI labels keep their own.
        if (transform.parent.parent.tag == "Player")
        {
            name = PlayerPrefs.GetString("Name");
        }
        GetComponent<Text>().text = name;
    }
}
