/*
 * Tests for the Service component, which talks to an Android activity through AndroidJavaObject,
 * whose calls list records each outgoing command. Each test calls a Call... method and checks the
 * command in that log, then feeds the matching Get...Callback a string answer. It then checks the
 * effect on the PlayerPrefs coin count, the GlobalValue flags or the scene objects. Callbacks
 * settle the order that was asked for last, so each Call must come before its callback.
 * PlayerPrefs and static fields such as KGlobal.revivenum are shared by all tests.
 */
using KGFMiniGame;
using OnefallGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Reads PlayerPrefs on every access, so each assert sees the saved value at that moment.
    /// </summary>
    private static int Coin { get { return PlayerPrefs.GetInt("Coin"); } }

    // The menu's Service, with the coin label of the hub game that shows it.
    private static Service Hub()
    {
        Play.Menu();
        Service service = Object.FindObjectOfType<Service>();
        // The coin label and Game5Lock are new objects, so tests can read what the callbacks write
        // to them.
        GWBDZZscript shop = service.gameObject.AddComponent<GWBDZZscript>();
        shop.CoinShowText = new GameObject("Coins").AddComponent<Text>();
        shop.Game5Lock = new GameObject("Game5Lock");
        // Clears whatever the scene's startup logged, so calls[0] is the first command this test
        // sends.
        AndroidJavaObject.calls.Clear();
        return service;
    }

    [Fact]
    public void PaymentsPayOnlyOnTheActivitysYesAndBudanReplaysAnOrder()
    {
        Service service = Hub();
        Transform parent = GameObject.Find("Canvas").transform;
        // Builds the nested Buy1 button under Canvas along this path; parent ends on Buy1, which a
        // successful payment must hide.
        foreach (string name in "MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1".Split('/'))
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent;
            parent = child.transform;
        }
        service.CallPay1(6);
        Assert.Equal("SDKPay 6 1", AndroidJavaObject.calls[0]);
        // A "false" answer pays nothing and leaves the button shown; only "true" pays 500, marks
        // record slot 0 and hides it.
        service.GetPayCallback("false");
        Assert.Equal(0, Coin);
        Assert.True(parent.gameObject.activeSelf);
        service.GetPayCallback("true");
        Assert.Equal(500, Coin);
        Assert.Equal(1, PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10)[0]);
        Assert.False(parent.gameObject.activeSelf);
        // Replaying order 3 takes coins from 500 to 5500, so that order is worth 5000, and the
        // label shows the new total.
        service.GetBudanCallback("3");
        Assert.Equal(5500, Coin);
        Assert.Equal("5500", service.GetComponent<GWBDZZscript>().CoinShowText.text);
    }

    [Fact]
    public void RewardedVideoPaysPerOrder()
    {
        Service service = Hub();
        GWBGlobal skins = service.gameObject.AddComponent<GWBGlobal>();
        skins.LockText = new GameObject("Lock").AddComponent<Text>();
        CoinManagerN coins = new GameObject("CoinManagerN").AddComponent<CoinManagerN>();
        // Saved first because revivenum is static and may carry a count over from earlier tests.
        int revives = KGlobal.revivenum;
        service.CallVideo(1);
        Assert.Equal("show_Inter_Video_Ad 1", AndroidJavaObject.calls[0]);
        service.GetVideoCallback("true");
        Assert.Equal(500, Coin);
        // Order 3 unlocks the current character, so setting 2 here makes it write
        // CurrentCharlock2.
        PlayerPrefs.SetInt("CurrentChar", 2);
        service.CallVideo(3);
        service.GetVideoCallback("true");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentCharlock2"));
        Assert.False(skins.LockText.gameObject.activeSelf);
        service.CallVideo(7);
        service.GetVideoCallback("true");
        // Order 7 pays into CoinManagerN rather than the saved Coin count.
        Assert.Equal(10, coins.Coins);
        service.CallVideo(11);
        service.GetVideoCallback("true");
        Assert.Equal(4, PlayerPrefs.GetInt("NumberTime"));
        service.CallVideo(13);
        service.GetVideoCallback("true");
        Assert.Equal(revives + 1, KGlobal.revivenum);
    }

    [Fact]
    public void CommentDialogPaysCoinsOrUnlocksGameFive()
    {
        Service service = Hub();
        service.CallComment(1);
        service.GetCmCallback("true");
        Assert.Equal(5000, Coin);
        service.CallComment(2);
        service.GetCmCallback("true");
        Assert.False(service.GetComponent<GWBDZZscript>().Game5Lock.activeSelf);
        Assert.Equal(1, PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10)[6]);
        // The log shows a get_Show_Cm_Button request after each dialog.
        Assert.Equal(new[] { "show_Cm_Dialog 1", "get_Show_Cm_Button", "show_Cm_Dialog 2", "get_Show_Cm_Button" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void RedeemCodePaysItsCoins()
    {
        Service service = Hub();
        service.CallCdkey();
        service.GetEx_ID("4");
        Assert.Equal("show_Ex_Dialog", AndroidJavaObject.calls[0]);
        Assert.Equal(2000, Coin);
        Assert.Equal("2000", service.GetComponent<GWBDZZscript>().CoinShowText.text);
    }

    [Fact]
    public void AwakeLoadsRecordsAndAsksForFlagsWithBudanOnlyOnTheHubStart()
    {
        Scenes.Setup();
        // Only three record slots are stored; loading must pad them to ten with zeros.
        PlayerPrefsExtend.SetIntArray("TheRecordNumber", new[] { 1, 0, 1 });
        // A non-default time scale shows that the scene start resets it to 1.
        Time.timeScale = 0.5f;
        Scenes.Load("GiveTheName");
        Assert.Equal(new[] { 1, 0, 1, 0, 0, 0, 0, 0, 0, 0 }, GlobalValue.TheRecordNumber);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { "get_Show_Video_Button", "get_Show_Cm_Button" }, AndroidJavaObject.calls);
        Scenes.Load("GameStart1");
        new GameObject("Service").AddComponent<Service>();
        Assert.Equal("check_Budan_Now", AndroidJavaObject.calls[2]);
        // UnityEditor is switched back at once so later tests take the device path; the total of
        // five fixes how many commands both scene starts send.
        Service.UnityEditor = true;
        new GameObject("Service").AddComponent<Service>();
        Service.UnityEditor = false;
        Assert.Equal(5, AndroidJavaObject.calls.Count);
    }

    [Fact]
    public void FlagsAreAskedOfTheActivityAndItsAnswersStored()
    {
        Service service = Hub();
        service.CallVideoAppeared();
        service.CallCommentAppeared();
        service.CallGetNoTest_BL();
        service.CallShowAdsLevel();
        service.CallUIType();
        Assert.Equal(new[] { "get_Show_Video_Button", "get_Show_Cm_Button", "get_NoTest_BL", "get_Show_Ad_Level", "get_UI_Type" }, AndroidJavaObject.calls);
        service.GetValueOfVideoCallback("1");
        service.GetValueOfCommentCallback("2");
        service.GetPercentCallback("30");
        service.GetShowAdsLevel("4");
        service.GetUIType("2");
        // Each answer string is parsed to an int and stored in its own GlobalValue field.
        Assert.Equal(new[] { 1, 2, 30, 4, 2 }, new[] { GlobalValue.VideoAppear, GlobalValue.CommentAppear, GlobalValue.GetNoTest_BL, GlobalValue.GetShowAdsLevel, GlobalValue.UITpyeAppear });
    }

    [Fact]
    public void PlainCallsReachTheActivity()
    {
        Service service = Hub();
        service.CallInMenu();
        service.CallInGame();
        service.CallShowAds();
        service.CallCheckAgain();
        service.CallShowToast("hi");
        service.OpenMoreGame();
        Assert.Equal(new[] { "in_Maps_Screen", "in_Game_Screen", "show_Inter_Ad", "checkSendFlag_Again", "showToast hi", "JD_MoreGame" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void BackLeavesTheMenuForTheHubAndTheHubAsksTheActivityToExit()
    {
        Service service = Hub();
        TCSGameBGM music = TCSGameBGM.instance;
        // Sets UI type 1 before pressing back from the menu.
        service.GetUIType("1");
        service.GameExit();
        // One frame lets the scene change finish; a destroyed Unity object then compares as false.
        Engine.Frame();
        Assert.False(music);
        Assert.Equal("GameStart1", SceneManager.GetActiveScene().name);
        // Back on a fresh Service in the hub sends gameExit to the activity instead of changing
        // scene.
        new GameObject("Service").AddComponent<Service>().GameExit();
        Assert.Equal("gameExit", AndroidJavaObject.calls[AndroidJavaObject.calls.Count - 1]);
    }

    [Fact]
    public void OpenInfoShowsTheInformationPanel()
    {
        Hub().OpenInfo();
        // transform.Find is used because GameObject.Find does not return inactive objects.
        Assert.True(GameObject.Find("Canvas").transform.Find("Information").gameObject.activeSelf);
    }
}
