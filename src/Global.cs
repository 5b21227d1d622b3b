/*
 * Runs a match's shared state: a countdown shown as mm:ss, a top-three leaderboard and the
 * end-of-game sequence. The static gameStart flag is read by SnakeController.Move, so joystick
 * steering works only after starttimer sets it and until GameEnd or a scene change clears it. The
 * timer coroutine restarts itself once a second until the count reaches zero, then calls GameEnd.
 * Rank text comes from sorting OurPlayers by snake scale.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Global : MonoBehaviour
{
    public List<PlayerMaterial> PlayerMaterials;
    public List<Material> DestructorClr;
    public List<Material> playermat;
    public GameObject explosionColor;
    public static bool gameStart = false;
    public GameObject WinParticles, youwon;
    public Text timerText;
    public GameObject first, second, third;

    public static int timer = 5;
    private int randomScene;
    public GameObject[] OurPlayers;
    private List<GameObject> turnList = new List<GameObject>();




    void Start()
    {
        // The static timer is reset to 70 on every scene start; 70 shows as 01:10, since 70 / 60
        // is 1 in integer division and 70 % 60 is 10.
        timer = 70;
        timerText.text = Mathf.Floor(timer / 60).ToString("00") + ":" + (timer % 60).ToString("00");
        if (SceneManager.GetActiveScene().name.Contains("SampleScene"))
        {
            RankRefresh();
        }

        // Ranks are refreshed again 0.8 real-time seconds later, a delay that ignores
        // Time.timeScale.
        StartCoroutine("ralnodor");
    }

    public void starttimer()
    {
        gameStart = true;
        StartCoroutine("StartTimer");
    }
    IEnumerator ralnodor()
    {
        yield return new WaitForSecondsRealtime(.8f);
        if (SceneManager.GetActiveScene().name.Contains("SampleScene"))
        {
            RankRefresh();
        }
    }
    int CompareByScale(GameObject a, GameObject b)
    {
        // Null entries sort ahead of every snake, and two nulls compare equal.
        if (a == null)
        {
            return b == null ? 0 : -1;
        }
        else if (b == null)
        {
            return 1;
        }
        else
        {
            float valueA = a.GetComponent<SnakeController>().scale;
            float valueB = b.GetComponent<SnakeController>().scale;
            return valueA.CompareTo(valueB);
        }
    }
    public void RankRefresh()
    {
        // The sort is ascending by scale, so the three largest snakes sit at the end of the array;
        // each name is read from NamePostion on the head's second child.
        System.Array.Sort(OurPlayers, CompareByScale);
        first.GetComponent<Text>().text = "1 - " + OurPlayers[OurPlayers.Length - 1].transform.GetChild(0).transform.GetChild(1).GetComponent<NamePostion>().name;
        second.GetComponent<Text>().text = "2 - " + OurPlayers[OurPlayers.Length - 2].transform.GetChild(0).transform.GetChild(1).GetComponent<NamePostion>().name;
        third.GetComponent<Text>().text = "3 - " + OurPlayers[OurPlayers.Length - 3].transform.GetChild(0).transform.GetChild(1).GetComponent<NamePostion>().name;

    }
    IEnumerator StartTimer()
    {

        // Each run waits one scaled second, decrements the count and starts a fresh copy of
        // itself, so the countdown pauses when timeScale is zero.
        yield return new WaitForSeconds(1f);
        if (timer > 0)
        {
            timer--;
            timerText.text = Mathf.Floor(timer / 60).ToString("00") + ":" + (timer % 60).ToString("00");

            StartCoroutine("StartTimer");
        }
        else
        {
            if (timer == 0)
            {

                GameEnd();
            }
        }

    }
    public void startgame()
    {
        gameStart = false;
        SceneManager.LoadScene("GiveTheName");
    }

    public void GameEnd() {

        gameStart = false;
        youwon.SetActive(true);
        Callshowad();
        WinParticles.GetComponent<ParticleSystem>().Play();

     }


    /// <summary>
    /// Reaches the Android side through UnityPlayer's currentActivity and invokes its show_Inter_Ad
    /// method.
    /// </summary>
    private void Callshowad()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject androidActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        androidActivity.Call("show_Inter_Ad");
    }

}
