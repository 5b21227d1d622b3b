/*
 * Bridges Unity scenes to the Android activity and applies its replies. Each Call method takes the
 * current activity from UnityPlayer's static currentActivity field and invokes a named Java
 * method. Requests whose result matters later first store a code in a static field: order_num for
 * purchases, order_num1 for videos, order_num2 for dialogs. The matching callback parses a string
 * reply and reads that code to choose the reward. Rewards go to PlayerPrefs under "Coin" and to
 * GlobalValue.TheRecordNumber, which Awake loads first. GameExit picks the scene to load from the
 * active scene, or, from a start scene, asks the activity to exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using KGFMiniGame;



/// <summary>
/// Several callbacks use GetComponent on this same GameObject for GWBDZZscript or GWBGlobal, so
/// those components must be attached alongside it when those callbacks run.
/// </summary>
public class Service : MonoBehaviour {

    public static Service instance;//单例
    /// <summary>
    /// When true, Awake makes none of its Android calls, so scenes can start where no Java activity
    /// exists.
    /// </summary>
    public static bool UnityEditor;

    /// <summary>
    /// Holds the coin total last computed by a callback, so it can be written to PlayerPrefs and
    /// shown in CoinShowText.
    /// </summary>
    int _Coin;

    /// <summary>
    /// Purchase code pending a reply; 99 matches no reward branch in GetPayCallback, so a stray
    /// success reply grants nothing.
    /// </summary>
    static int order_num = 99;
    public static int order_num1 = 99;
    public static int order_num2 = 99;

    /// <summary>
    /// Found only in the LXZZ scene and null elsewhere; GameExit reads it only after confirming the
    /// scene is LXZZ.
    /// </summary>
    GameObject Back;
    /// <summary>
    /// Found only in scenes whose name contains "TW"; GameExit checks the scene name first, so the
    /// null value elsewhere is never read.
    /// </summary>
    GameObject MainMenuPanel;
    GameObject BackmenuButton;
    void Awake()
    {
        // Loaded in Awake so the array exists before Start and before any callback writes an entry
        // and saves it back.
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);

        // Time.timeScale carries over between scene loads, so each scene with this component
        // resets it to normal speed.
        Time.timeScale = 1;//修复流星雨  是游戏时间暂停2倍速度流逝

        if (!UnityEditor)
        {
            // CallBudan runs only in the two start scenes. Any nonzero reply is then granted
            // through GetBudanCallback.
            if (SceneManager.GetActiveScene().name == "GameStart1" || SceneManager.GetActiveScene().name == "GameStart2")//开屏广告时机
            {
                CallBudan();
            }

            CallVideoAppeared();//广告按钮是否显示

            CallCommentAppeared();//强制广告按钮是否显示
        }

    }

    void Start () {

        if (SceneManager.GetActiveScene().name == "LXZZ")
        {
            // The scene must contain an active object named Canvas1 with a child named Back, or
            // the dereference throws.
            GameObject PanelCanvas = GameObject.Find("Canvas1");
            Back=PanelCanvas.transform.Find("Back").gameObject;
        }

        if (SceneManager.GetActiveScene().name.Contains("TW"))
        {
            Debug.Log("11");
            // GameObject.Find only sees active objects, so ButtonCanvas must be active when Start
            // runs.
            GameObject PanelCanvas = GameObject.Find("ButtonCanvas");
            MainMenuPanel= PanelCanvas.transform.Find("MainMenuPanel").gameObject;
        }

    }

    void Update () {

    }

    /// <summary>
    /// The code is stored before the Java call so that GetPayCallback knows which pack the reply
    /// refers to. CallPay2 to CallPay9 differ only in that code.
    /// </summary>
    public void CallPay1(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 1;
        jo.Call("SDKPay", index, order_num);

    }

    public void CallPay2(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 2;
        jo.Call("SDKPay", index, order_num);

    }

    public void CallPay3(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 3;
        jo.Call("SDKPay", index, order_num);
    }

    public void CallPay4(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 4;
        jo.Call("SDKPay", index, order_num);
    }

    public void CallPay5(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 5;
        jo.Call("SDKPay", index, order_num);
    }

    /// <summary>
    /// Code 9 has no branch in GetPayCallback, so a success reply for it only refreshes the coin
    /// text and resets the code.
    /// </summary>
    public void CallPay9(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 9;
        jo.Call("SDKPay", index, order_num);
    }

    /// <summary>
    /// bool.Parse accepts only "true" or "false", ignoring case and surrounding whitespace, and
    /// throws on anything else. A false reply changes nothing and leaves order_num pending.
    /// </summary>
    public void GetPayCallback(string str)
    {
        bool flag = bool.Parse(str);
        if (flag)
        {
            if (order_num == 1)
            {
                // Example: with 200 coins saved and order_num 3, the branch below stores 5200.
                // Pack 1 adds 500 and also records entry 0, which is how its purchase is
                // remembered.
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);

                GlobalValue.TheRecordNumber[0]=1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);

                GameObject PanelCanvas = GameObject.Find("Canvas");
                // This path must exist under an object named Canvas, so a pack-1 reward expects
                // the shop panel to be instantiated.
                GameObject Buy = PanelCanvas.transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject;
                Buy.SetActive(false);

            }
            else if (order_num == 2)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 3)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 4)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 10000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 5)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 20000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }

            gameObject.GetComponent<GWBDZZscript>().CoinShowText.text = _Coin.ToString();
            // Resetting to 99 keeps a repeated success reply from granting the same pack twice.
            order_num = 99;
        }
    }

    public void CallInMenu()//进入选关菜单的插屏
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("in_Maps_Screen");
    }

    public void CallInGame()//进入游戏后视频List生成计数
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("in_Game_Screen");
    }

    /// <summary>
    /// The code is passed to Java and also kept in order_num1, so GetVideoCallback can pick the
    /// reward: 1, 3, 7, 11 or 13.
    /// </summary>
    public void CallVideo(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num1 = num;
        jo.Call("show_Inter_Video_Ad", order_num1);
    }

    /// <summary>
    /// Codes other than the five handled ones grant nothing, but still reset order_num1 after a
    /// true reply.
    /// </summary>
    public void GetVideoCallback(string str)
    {
        bool flag = bool.Parse(str);
        if (flag)
        {
            if (order_num1 == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num1 == 3)//gh分身
            {
                // The key is built from the current character index, for example CurrentChar 4
                // gives "CurrentCharlock4". It unlocks only when that key reads 0 and the
                // character is not number 1, which is treated as always available.
                if (PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentChar", 1)) == 0 && PlayerPrefs.GetInt("CurrentChar", 1) != 1)
                {
                    PlayerPrefs.SetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentChar", 1), 1); GetComponent<GWBGlobal>().LockText.gameObject.SetActive(false);

                }

            }
            else if (order_num1 == 7)//struggle
            {
                OnefallGames.CoinManagerN.Instance.AddCoins(10);
            }
            else if (order_num1 == 11)
            {
                // A missing NumberTime key reads as 0, so the first reward sets it to 4.
                PlayerPrefs.SetInt("NumberTime", PlayerPrefs.GetInt("NumberTime") + 4);
            }
            else if (order_num1 == 13)
            {
                KGlobal.revivenum += 1;
            }

            order_num1 = 99;
        }
    }

    /// <summary>
    /// The dialog code is kept in order_num2 for GetCmCallback: 1 grants 5000 coins, 2 unlocks
    /// Game5Lock and records entry 6.
    /// </summary>
    public void CallComment(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num2 = num;
        jo.Call("show_Cm_Dialog", order_num2);
    }

    public void GetCmCallback(string str)
    {
        bool flag = bool.Parse(str);
        if (flag)
        {
            if (order_num2 == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num2 == 2)
            {
                gameObject.GetComponent<GWBDZZscript>().Game5Lock.SetActive(false);
                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
            }

            order_num2 = 99;
            // The button visibility is queried again after each granted reward, so the UI can
            // reflect the activity's updated state.
            CallCommentAppeared();//每次对强制广告准备解锁时调用是否显示按钮
        }
    }

    public void CallVideoAppeared()//是否显示视频按钮
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Video_Button");
    }

    public void GetValueOfVideoCallback(string str)
    {
        // int.Parse throws on a non-numeric reply, leaving VideoAppear unchanged.
        GlobalValue.VideoAppear = int.Parse(str);

    }


    public void CallCommentAppeared()//是否显示强制解锁按钮
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Cm_Button");
    }

    public void GetValueOfCommentCallback(string str)
    {
        GlobalValue.CommentAppear = int.Parse(str);

    }


    public void CallCdkey()//兑换码
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Ex_Dialog");
    }

    /// <summary>
    /// Codes 1 to 10 add 500 times the code to the saved coins, for example 4 adds 2000.
    /// </summary>
    public void GetEx_ID(string str)
    {
        int num = int.Parse(str);
        if (num == 1)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
        }
        else if (num == 2)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
        }
        else if (num == 3)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 1500;
        }
        else if (num == 4)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 2000;
        }
        else if (num == 5)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 2500;
        }
        else if (num == 6)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 3000;
        }
        else if (num == 7)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 3500;
        }
        else if (num == 8)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 4000;
        }
        else if (num == 9)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 4500;
        }
        else if (num == 10)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
        }
        // Saves the total first and then shows it, so the text matches what is stored.
        PlayerPrefs.SetInt("Coin", _Coin);
        gameObject.GetComponent<GWBDZZscript>().CoinShowText.text = _Coin.ToString();
    }

    public void CallGetNoTest_BL()//广告强制没点击概率调用
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_NoTest_BL");
    }

    public void GetPercentCallback(string str)//接受广告强制没点击概率
    {
        int percent = int.Parse(str);
        // The reply is stored as sent, with no range check.
        GlobalValue.GetNoTest_BL = percent;

    }

    public void CallBudan()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("check_Budan_Now");
    }

    /// <summary>
    /// A nonzero reply is treated as a purchase code and replayed through GetPayCallback as a
    /// success. For example, "2" adds 1000 coins, while "0" does nothing.
    /// </summary>
    public void GetBudanCallback(string str)
    {
        int order = int.Parse(str);
        if (order != 0)
        {
            order_num = order;
            GetPayCallback("true");
        }
    }


    public void CallShowAdsLevel()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Ad_Level");
    }

    public void GetShowAdsLevel(string str)
    {
        // int.Parse throws on a non-numeric reply, leaving the previous level in GlobalValue.
        GlobalValue.GetShowAdsLevel = int.Parse(str);
    }


    public void CallShowAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Inter_Ad");
    }

    public void CallCheckAgain()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("checkSendFlag_Again");
    }

    public void CallShowToast(string str0)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showToast", str0);
    }

    /// <summary>
    /// Two independent if chains run in turn. SceneManager.LoadScene finishes only on the next
    /// frame, so the second chain still sees the same active scene. In return-to-start branches,
    /// UITpyeAppear 1 loads GameStart1 and 2 loads GameStart2; any other value loads nothing.
    /// </summary>
    public void GameExit()
    {
        if (SceneManager.GetActiveScene().name == "GiveTheName")
        {
            // Destroys the scene's music object before leaving so it does not keep playing into
            // the start scene.
            Destroy(TCSGameBGM.instance.gameObject);
            if (GlobalValue.UITpyeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITpyeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }

        }
        else if (SceneManager.GetActiveScene().name == "EnterName")
        {
            Destroy(BGMusic.instance.gameObject);
            if (GlobalValue.UITpyeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITpyeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }
        }
        else if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            // Asks the activity for the UI type. The branch below reads whatever
            // GlobalValue.UITpyeAppear holds when it runs.
            CallUIType();
            Destroy(GameBGM.instance.gameObject);
            if (GlobalValue.UITpyeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITpyeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }


        }
        else if (SceneManager.GetActiveScene().name.Contains("TW")&&MainMenuPanel.activeSelf)
        {
            // This branch applies only while MainMenuPanel is showing. The name check comes first,
            // so MainMenuPanel is never read in other scenes.
            GameObject bgm = GameObject.FindGameObjectWithTag("BGMusic");
            Destroy(bgm);
            if (GlobalValue.UITpyeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITpyeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }
        }

        // Named scenes are tested before the build-index ranges, so a named scene whose index
        // falls in a range takes its own branch.
        if(SceneManager.GetActiveScene().name == "LevelMenu")
        {
            SceneManager.LoadScene("game1MainMenu");
        }
        else if (SceneManager.GetActiveScene().name == "game1MainMenu")
        {
            Destroy(bgm._bgmInstance.gameObject);
            if (GlobalValue.UITpyeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITpyeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }
        }
        else if (SceneManager.GetActiveScene().name == "LevelSelection")
        {
            // Destroys AdMobManager's instance before returning to game1MainMenu.
            Destroy(AdMobManager._AdMobInstance.gameObject);
            SceneManager.LoadScene("game1MainMenu");
        }
        else if (SceneManager.GetActiveScene().buildIndex <= 200&&SceneManager.GetActiveScene().buildIndex>=51)
        {
            // Build indexes 51 to 200 return to LevelMenu, and 201 to 300 return to
            // LevelSelection.
            SceneManager.LoadScene("LevelMenu");
        }
        else if (SceneManager.GetActiveScene().buildIndex <= 300 && SceneManager.GetActiveScene().buildIndex >= 201)
        {
            SceneManager.LoadScene("LevelSelection");
        }
        else if (SceneManager.GetActiveScene().name == "LXZZ" && Back.activeSelf)
        {
            // Leaves LXZZ only while the Back panel is visible; otherwise the call does nothing.
            if (GlobalValue.UITpyeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITpyeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }
        }
        else if (SceneManager.GetActiveScene().name == "GameStart1" || SceneManager.GetActiveScene().name == "GameStart2")
        {
            // Only a start scene hands exit to the activity; every other scene loads another Unity
            // scene instead.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("gameExit");
        }
    }


    public void OpenMoreGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("JD_MoreGame");
    }

    public void CallUIType()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_UI_Type");
    }

    public void GetUIType(string str)
    {
        int num = int.Parse(str);
        // The value is stored as sent; GameExit recognises only 1 and 2.
        GlobalValue.UITpyeAppear = num;
    }

    public void OpenInfo()
    {
        GameObject PanelCanvas = GameObject.Find("Canvas");
        // Transform.Find also matches inactive children, which lets the hidden Information panel
        // be found and then shown.
        GameObject model = PanelCanvas.transform.Find("Information").gameObject;
        if (model != null)
        {
            model.SetActive(true);
        }
    }

}
