/*
 * Checks the name and skin menu, starting from the first run that Play.Menu sets up: the default
 * name and skin, storing the typed name, skin wrapping, the redirect on the first start and the
 * video button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstRunSeedsTheDefaultNameAndGetInputStoresTheTypedOne()
    {
        GetTheName menu = Play.Menu();
        Assert.Equal("贪吃蛇", menu.CurrentName.text);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentChar"));
        // An empty entry keeps the default name saved; a typed one is shown when the menu loads
        // again.
        menu.GetInput("");
        Assert.Equal("贪吃蛇", PlayerPrefs.GetString("Name"));
        menu.GetInput("Zed");
        menu.RightButtonPlus();
        Scenes.Load("GiveTheName");
        Engine.Frame();
        Assert.Equal("Zed", Object.FindObjectOfType<GetTheName>().CurrentName.text);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentChar"));
    }

    [Fact]
    public void SkinButtonsWrapAtBothEnds()
    {
        GetTheName menu = Play.Menu();
        // Skins run from 1 to 6: minus from 1 gives 6 and plus from 6 gives 1.
        menu.LeftButtonMinus();
        Assert.Equal(6, PlayerPrefs.GetInt("CurrentChar"));
        menu.RightButtonPlus();
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentChar"));
        menu.RightButtonPlus();
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentChar"));
    }

    [Fact]
    public void FirstStartLoadsTheTutorialAndLaterOnesAnArena()
    {
        // The first start leads to the tutorial, and a later one to a scene whose name starts with
        // SampleScene.
        Play.Menu().startgame();
        Engine.Frame();
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Scenes.Load("GiveTheName");
        Engine.Frame();
        Object.FindObjectOfType<GetTheName>().startgame();
        Engine.Frame();
        Assert.StartsWith("SampleScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WatchVideoButtonShowsOnlyWhenTheActivitySaysSo()
    {
        Assert.False(Play.Menu().GetwatchVideoBtn.activeSelf);
        Scenes.Load("GiveTheName");
        // Sending "1" to the Service callback makes the button show once the menu has run a frame.
        Object.FindObjectOfType<Service>().GetValueOfVideoCallback("1");
        Engine.Frame();
        Assert.True(Object.FindObjectOfType<GetTheName>().GetwatchVideoBtn.activeSelf);
    }
}
