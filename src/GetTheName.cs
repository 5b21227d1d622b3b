/*
 * Drives the name and character selection screen, storing the player's name and chosen character
 * index in PlayerPrefs and then loading the next scene. Start writes defaults on first run, and
 * the arrow buttons cycle CurrentChar through 1 to OurCharacterNumber with wraparound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GetTheName : MonoBehaviour
{

    public int OurCharacterNumber;
    public Text CurrentName;
    public GameObject GetwatchVideoBtn;
    void Start()
    {
        if (GlobalValue.VideoAppear == 1)
        {
            GetwatchVideoBtn.SetActive(true);
        }
        else
        {
            GetwatchVideoBtn.SetActive(false);

        }
        // An empty stored name, which is also what GetString returns for a missing key, marks a
        // first run, so a default name and character 1 are written.
        if (PlayerPrefs.GetString("Name") == string.Empty)
        {
            PlayerPrefs.SetString("Name", "贪吃蛇");
            PlayerPrefs.SetInt("CurrentChar", 1);

        }
        CurrentName.text = PlayerPrefs.GetString("Name");
    }

    public void GetInput(string name)
    {

        // Empty input falls back to the same default name that Start uses.
        if (name == string.Empty)
        {
            PlayerPrefs.SetString("Name", "贪吃蛇");
        }
        else
        {
            PlayerPrefs.SetString("Name", name);
        }
        PlayerPrefs.SetInt("WeHaveTheName", 1);

    }
    public void startgame()
    {
        // The ralnodor key gates a one-time tutorial: the first call sets it to 10 and loads
        // Tutorial, and later calls go to one of two game scenes.
        if (PlayerPrefs.GetInt("ralnodor",0) != 10)
        {
            PlayerPrefs.SetInt("ralnodor", 10);
            SceneManager.LoadScene("Tutorial");
            Global.gameStart = false;
        }
        else
        {
            // Integer Random.Range excludes its upper bound, so k is 0 or 1, giving each scene an
            // even chance.
            int k = Random.Range(0, 2);
            if (k == 0)
            {
                SceneManager.LoadScene("SampleScene1");

            }
            else
            {
                SceneManager.LoadScene("SampleScene2");
            }
            Global.gameStart = false;

        }
    }

    public void RightButtonPlus()
    {
        // Past the last character the index wraps to 1; with OurCharacterNumber 3 it goes 1, 2, 3,
        // 1.
        if (PlayerPrefs.GetInt("CurrentChar", 1) < OurCharacterNumber)
        {
            PlayerPrefs.SetInt("CurrentChar", PlayerPrefs.GetInt("CurrentChar", 1) + 1);
        }
        else
        {
            PlayerPrefs.SetInt("CurrentChar", 1);
        }
    }
    public void LeftButtonMinus()
    {
        // Mirrors RightButtonPlus: stepping left from 1 wraps to OurCharacterNumber.
        if (PlayerPrefs.GetInt("CurrentChar", 1) > 1)
        {
            PlayerPrefs.SetInt("CurrentChar", PlayerPrefs.GetInt("CurrentChar", 1) - 1);
        }
        else
        {

            PlayerPrefs.SetInt("CurrentChar", OurCharacterNumber);
        }
    }
}
