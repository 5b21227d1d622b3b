// The start: plays TCSGame as a player would, from the name screen through the tutorial and a
// match and back, printing what the screen would show. The argument is the name typed in the menu.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Setup();
Scenes.Load("GiveTheName");
Engine.Frame();
GetTheName menu = Object.FindObjectOfType<GetTheName>();
Show("Menu: name label \"" + menu.CurrentName.text + "\", skin " + PlayerPrefs.GetInt("CurrentChar") + ", watch-video button shown: " + menu.GetwatchVideoBtn.activeSelf);
menu.GetInput(args.Length > 0 ? args[0] : "");
menu.RightButtonPlus();
Show("Typed \"" + (args.Length > 0 ? args[0] : "") + "\": stored name \"" + PlayerPrefs.GetString("Name") + "\"; skin changed to " + PlayerPrefs.GetInt("CurrentChar"));
menu.startgame();
Engine.Frame();
Show("Start -> " + SceneManager.GetActiveScene().name);

Round();
Show("Scene -> " + SceneManager.GetActiveScene().name);
Round();

Global global = Camera.main.GetComponent<Global>();
for (int second = 1; !global.youwon.activeSelf && second <= 80; second++)
{
    Frames(50);
    if (second % 10 == 0)
    {
        Show("  " + global.timerText.text + "  AI heads at " + Head("Mamba").position + " and " + Head("Viper").position);
    }
}
Show("Match over: \"you won\" shown: " + global.youwon.activeSelf + ", win particles playing: " + global.WinParticles.GetComponent<ParticleSystem>().isPlaying + ", activity asked: " + Asked());

global.startgame();
Engine.Frame();
Engine.Frame();
menu = Object.FindObjectOfType<GetTheName>();
Show("Back -> " + SceneManager.GetActiveScene().name + ": name label \"" + menu.CurrentName.text + "\"");
menu.startgame();
Engine.Frame();
Show("Start again -> " + SceneManager.GetActiveScene().name);

// Presses start, circles the item and closes the loop where the head meets its body.
void Round()
{
    Engine.Frame();
    Global global = Camera.main.GetComponent<Global>();
    SnakeController player = GameObject.FindGameObjectWithTag("Player").GetComponent<SnakeController>();
    Transform head = player.transform.GetChild(0);
    string scene = SceneManager.GetActiveScene().name;
    Show(scene + ": timer " + global.timerText.text + ", " + (player.transform.childCount - 1) + " body nodes, head skin \"" + head.GetComponent<MeshRenderer>().material.name + "\", " + Ranking(global));
    global.starttimer();
    GameObject item = GameObject.FindGameObjectWithTag("Environement");
    Vector3 itemAt = item.transform.position;
    Transform met = Scenes.Circle(player, itemAt, 2000);
    Show("  Circled the item at " + itemAt + ": head at " + head.position + " met body node " + met.GetSiblingIndex() + " at " + met.position + ", speed " + head.GetComponent<Rigidbody>().velocity.magnitude.ToString("F1"));
    player.SetContact(met);
    player.BuildMesh();
    MeshFilter loop = GameObject.Find("Mesh").GetComponent<MeshFilter>();
    Show("  Loop mesh: " + loop.sharedMesh.vertices.Length + " corners, " + loop.sharedMesh.triangles.Length / 3 + " triangles");
    AudioSource sound = Camera.main.GetComponent<AudioSource>();
    Engine.Frame();
    Show("  Item eaten: " + !item + ", sound playing: " + sound.isPlaying + ", activity asked: " + Asked() + ", timer " + global.timerText.text);
    if (scene != "Tutorial")
    {
        GameObject explosion = GameObject.Find("Explosion(Clone)");
        Show("  " + (player.transform.childCount - 1) + " body nodes, scale " + player.scale.ToString("F1") + ", camera height target " + CameraFollow.newyoffset.ToString("F2") + ", explosion at " + explosion.transform.position + ", " + Ranking(global));
        Frames(51);
        Show("  After 1 s the loop mesh is gone: " + !loop + "; camera at " + Camera.main.transform.position + " following the head at " + head.position);
    }
}

void Frames(int count)
{
    for (int i = 0; i < count; i++)
    {
        Engine.Frame();
    }
}

Transform Head(string snake)
{
    return GameObject.Find(snake).transform.GetChild(0);
}

string Ranking(Global global)
{
    return "ranking [" + global.first.GetComponent<Text>().text + " | " + global.second.GetComponent<Text>().text + " | " + global.third.GetComponent<Text>().text + "]";
}

// What the scripts asked of the Android activity since last shown.
string Asked()
{
    string calls = string.Join(", ", AndroidJavaObject.calls);
    AndroidJavaObject.calls.Clear();
    return calls;
}

void Show(string line)
{
    System.Console.WriteLine(line);
}
