using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: lists the scenes, builds each one's objects when SceneManager loads it (there
/// are no scene files), and plays the touch input.
/// </summary>
public static class Scenes
{
    public static void Setup()
    {
        Engine.Reset();
        Engine.scenes = new List<string> { "GiveTheName", "Tutorial", "SampleScene1", "SampleScene2" };
        Engine.build = Build;
    }

    /// <summary>
    /// Asks for a scene and runs the frame that loads it; its behaviours start on the next frame.
    /// </summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>
    /// Steers the player round the point, a frame at a time, until its head meets its own body
    /// after at least half a turn. Returns the node it met, or null when maxFrames run out.
    /// </summary>
    public static Transform Circle(SnakeController player, Vector3 center, int maxFrames)
    {
        Joystick joystick = Object.FindObjectOfType<Joystick>();
        Transform head = player.transform.GetChild(0);
        Vector3 start = head.position;
        float radius = (start - center).magnitude;
        bool away = false;
        for (int frame = 0; frame < maxFrames; frame++)
        {
            // Along the circle, pulled back toward its radius.
            Vector3 d = head.position - center;
            d.y = 0;
            Vector3 steer = new Vector3(d.z, 0, -d.x).normalized + d.normalized * ((radius - d.magnitude) / radius);
            joystick.Horizontal = steer.x;
            joystick.Vertical = steer.z;
            Engine.Frame();
            away = away || (head.position - start).magnitude > radius;
            for (int i = 5; away && i < player.transform.childCount; i++)
            {
                if ((player.transform.GetChild(i).position - head.position).magnitude < 1f)
                {
                    return player.transform.GetChild(i);
                }
            }
        }
        return null;
    }

    private static void Build(string scene)
    {
        if (scene == "GiveTheName")
        {
            Menu();
        }
        else if (scene == "Tutorial" || scene.StartsWith("SampleScene"))
        {
            Arena(scene == "Tutorial");
        }
    }

    private static void Menu()
    {
        GameObject canvas = new GameObject("Canvas");
        Child(canvas, "Information").SetActive(false);
        GetTheName menu = new GameObject("GetTheName").AddComponent<GetTheName>();
        menu.OurCharacterNumber = 6;
        menu.CurrentName = Child(canvas, "CurrentName").AddComponent<Text>();
        menu.GetwatchVideoBtn = Child(canvas, "WatchVideo");
        new GameObject("Service").AddComponent<Service>();
        new GameObject("TCSGameBGM").AddComponent<TCSGameBGM>();
    }

    /// <summary>
    /// The tutorial holds the player and one item carrying TutoTwo; an arena adds two AI snakes and
    /// more items.
    /// </summary>
    private static void Arena(bool tutorial)
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 20, -10);
        cam.AddComponent<Camera>();
        Global global = cam.AddComponent<Global>();
        CameraFollow follow = cam.AddComponent<CameraFollow>();
        cam.AddComponent<AudioSource>();
        global.PlayerMaterials = new List<PlayerMaterial>();
        for (int i = 0; i < 6; i++)
        {
            Material mat = new Material(Shader.Find("Standard"));
            mat.name = "Skin " + (i + 1);
            global.PlayerMaterials.Add(new PlayerMaterial { mat = mat, col = new Color(i / 5f, 1 - i / 5f, 0.5f) });
        }
        global.explosionColor = Prefab("Explosion");
        global.explosionColor.AddComponent<ParticleSystem>();
        GameObject canvas = new GameObject("Canvas");
        global.timerText = Child(canvas, "Timer").AddComponent<Text>();
        global.first = Child(canvas, "First");
        global.second = Child(canvas, "Second");
        global.third = Child(canvas, "Third");
        foreach (GameObject label in new[] { global.first, global.second, global.third })
        {
            label.AddComponent<Text>();
        }
        global.youwon = Child(canvas, "YouWon");
        global.youwon.SetActive(false);
        global.WinParticles = Child(canvas, "WinParticles");
        global.WinParticles.AddComponent<ParticleSystem>();
        new GameObject("Joystick").AddComponent<Joystick>();

        GameObject node = Prefab("Node");
        node.AddComponent<MeshRenderer>();
        node.AddComponent<Collider>();
        SnakeController player = Snake<SnakeController>("Player", "Player", Vector3.zero, node);
        follow.FollowedObject = player.transform.GetChild(0);
        follow.Yoffset = 20;
        follow.Zoffset = -10;
        follow.FollowingSmoothness = 0.1f;
        GameObject item = Item(new Vector3(6, 0, 0));
        if (tutorial)
        {
            item.AddComponent<TutoTwo>();
            global.OurPlayers = new[] { player.gameObject };
            return;
        }
        Item(new Vector3(-15, 0, 10));
        Item(new Vector3(25, 0, -20));
        AIController mamba = Snake<AIController>("Mamba", "Untagged", new Vector3(-30, 0, -30), node);
        AIController viper = Snake<AIController>("Viper", "Untagged", new Vector3(30, 0, 30), node);
        mamba.playerId = SnakeController.PlayerId.player3;
        viper.playerId = SnakeController.PlayerId.player4;
        mamba.wanderRadius = viper.wanderRadius = 10;
        global.OurPlayers = new[] { player.gameObject, mamba.gameObject, viper.gameObject };
    }

    /// <summary>
    /// A root with the head at child 0 (Rigidbody, MeshRenderer, NavMeshAgent) whose child 1 is the
    /// name label.
    /// </summary>
    private static T Snake<T>(string name, string tag, Vector3 position, GameObject node) where T : SnakeController, new()
    {
        GameObject root = new GameObject(name);
        root.tag = tag;
        GameObject head = Child(root, "Head");
        head.AddComponent<Rigidbody>();
        head.AddComponent<MeshRenderer>();
        head.AddComponent<NavMeshAgent>();
        Child(head, "Eyes");
        GameObject label = Child(head, name);
        label.AddComponent<Text>();
        label.AddComponent<NamePostion>();
        head.transform.position = position;
        T snake = root.AddComponent<T>();
        snake.nodePrefab = node;
        return snake;
    }

    private static GameObject Item(Vector3 position)
    {
        GameObject item = new GameObject("Item");
        item.tag = "Environement";
        item.AddComponent<Collider>();
        Child(item, "Model");
        item.transform.position = position;
        return item;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // A prefab is an asset, kept out of the scene.
    private static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        Engine.objects.Remove(prefab);
        return prefab;
    }
}
