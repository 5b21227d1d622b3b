/*
 * Drives the arena and tutorial scenes frame by frame and checks what the player sees. Most tests
 * reset through Play.Enter or Play.Menu, which load the menu, type the name Zed and then load the
 * scene, so the player's ranking line reads Zed. Engine.Frame is the only clock, and the timer
 * test shows that fifty frames make one second, which gives the frame counts below their meaning.
 * The loop tests hand the player a ready-made trail from Scenes.Circle and call BuildMesh or
 * BuildMeshConverge directly instead of steering. The last test calls Triangulate on a new snake
 * without loading any scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ArenaTests
{
    [Fact]
    public void JoystickSteersTheHeadOnlyOnceTheMatchStarts()
    {
        // The joystick is pushed before starttimer, so the five frames prove input is ignored
        // until the match starts; two frames after it the head already moves at the full speed of
        // 10 along x, faces x and has scale 2.
        Transform head = Play.Enter("SampleScene1").transform.GetChild(0);
        Object.FindObjectOfType<Joystick>().Horizontal = 1;
        Play.Frames(5);
        Assert.Equal(Vector3.zero, head.GetComponent<Rigidbody>().velocity);
        Play.Global.starttimer();
        Play.Frames(2);
        Assert.Equal(new Vector3(10, 0, 0), head.GetComponent<Rigidbody>().velocity);
        Assert.True(head.forward == new Vector3(1, 0, 0));
        Assert.Equal(Vector3.one * 2, head.localScale);
        Assert.True(head.position.x > 0);
    }

    [Fact]
    public void BodyLaysTwentyNineNodesAlongTheTrailInTheChosenSkin()
    {
        // RightButtonPlus moves the saved skin from 1 to 2, and the snake's first child then wears
        // PlayerMaterials[1], one below the saved number.
        Play.Menu().RightButtonPlus();
        Scenes.Load("SampleScene1");
        Engine.Frame();
        Transform snake = GameObject.FindGameObjectWithTag("Player").transform;
        // Thirty children: the head plus twenty-nine body nodes.
        Assert.Equal(30, snake.childCount);
        Assert.Same(Play.Global.PlayerMaterials[1].mat, snake.GetChild(0).GetComponent<MeshRenderer>().material);
        Object.FindObjectOfType<Joystick>().Vertical = 1;
        Play.Global.starttimer();
        Play.Frames(200);
        // After 200 straight frames node k sits 3k units from the head, to two decimal places, so
        // the nodes are spaced 3 apart along a straight trail.
        for (int k = 1; k <= 12; k++)
        {
            Assert.Equal(3f * k, (snake.GetChild(0).position - snake.GetChild(k).position).magnitude, 2);
        }
    }

    [Fact]
    public void AiSnakesTurnGraduallyTowardTheirWanderPoints()
    {
        Play.Enter("SampleScene1");
        AIController ai = GameObject.Find("Mamba").GetComponent<AIController>();
        Rigidbody head = ai.transform.GetChild(0).GetComponent<Rigidbody>();
        // before and point are carried over from the previous frame, so each frame is compared
        // with the one just run.
        Vector3 before = head.velocity, point = ai.wanderPoint;
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame();
            // Move steers toward the point held before this frame's Update picked another.
            Vector3 v = head.velocity, to = point - head.transform.position;
            // A cosine above 0.996 caps each frame's turn at just over 5 degrees.
            Assert.True((v.x * before.x + v.z * before.z) / (v.magnitude * before.magnitude) > 0.996f);
            // The z parts of the two cross products share a sign, so the head turns toward the
            // side where the point lies.
            Assert.True((before.x * v.z - before.z * v.x) * (before.x * to.z - before.z * to.x) >= 0);
            // Turning leaves the speed at 10, to three decimals.
            Assert.Equal(10f, v.magnitude, 3);
            before = v;
            point = ai.wanderPoint;
        }
    }

    [Fact]
    public void ClosingALoopEatsTheItemsInsideItOnly()
    {
        SnakeController player = Play.Enter("SampleScene1");
        Play.Global.starttimer();
        GameObject inside = GameObject.FindGameObjectWithTag("Environement");
        GameObject outside = Engine.objects.Find(o => o.tag == "Environement" && o != inside);
        // SetContact takes the loop that Scenes.Circle builds around the first item found, and
        // BuildMesh fills it; the triangles exist before any frame runs.
        player.SetContact(Scenes.Circle(player, inside.transform.position, 2000));
        player.BuildMesh();
        GameObject mesh = GameObject.Find("Mesh");
        Assert.NotEmpty(mesh.GetComponent<MeshFilter>().sharedMesh.triangles);
        Assert.True(mesh.GetComponent<DestructorBehaviour>());
        // One frame lets the eating take effect: only the enclosed item goes, the snake goes from
        // 30 to 32 children, the player tops the ranking, and the sound, the vibration call and an
        // explosion at the item's place follow.
        Engine.Frame();
        Assert.False(inside);
        Assert.True(outside);
        Assert.Equal(32, player.transform.childCount);
        Assert.Equal(21.63f, CameraFollow.newyoffset, 3);
        Assert.Equal("1 - Zed", Play.Global.first.GetComponent<Text>().text);
        Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("show_Phone_Vibrator", AndroidJavaObject.calls);
        Assert.True(GameObject.Find("Explosion(Clone)").transform.position == inside.transform.position);
        // The mesh outlives the 49 frames after BuildMesh and is gone by frame 52, a life of about
        // one second at fifty frames a second.
        Play.Frames(48);
        Assert.True(mesh);
        Play.Frames(3);
        Assert.False(mesh);
    }

    [Fact]
    public void BuildMeshConvergeClosesTheLoopBackToTheNodeMet()
    {
        SnakeController player = Play.Enter("SampleScene1");
        Play.Global.starttimer();
        GameObject inside = GameObject.FindGameObjectWithTag("Environement");
        // BuildMeshConverge sets the contact and builds the mesh in one call, and gives the same
        // eating result as SetContact followed by BuildMesh.
        player.BuildMeshConverge(Scenes.Circle(player, inside.transform.position, 2000));
        Engine.Frame();
        Assert.False(inside);
        Assert.Equal(32, player.transform.childCount);
    }

    [Fact]
    public void GrowRaisesTheTargetsAddsNodesAndMovesTheCameraOffset()
    {
        SnakeController player = Play.Enter("SampleScene1");
        Transform head = player.transform.GetChild(0);
        // Grow(3) sets its targets at once: scale 2.4, speed 12, three more nodes (30 to 33) and
        // camera offsets of 21 and -11.
        player.Grow(3);
        Assert.Equal(2.4f, player.scale, 3);
        Assert.Equal(12f, player.speed, 3);
        Assert.Equal(33, player.transform.childCount);
        Assert.Equal(21f, CameraFollow.newyoffset, 3);
        Assert.Equal(-11f, CameraFollow.newzoffset, 3);
        Object.FindObjectOfType<Joystick>().Vertical = 1;
        Play.Global.starttimer();
        Play.Frames(20);
        // After twenty frames the head's scale and speed have risen above 2.05 and 10.3 from 2 and
        // 10, so the larger targets reach the head while it moves.
        Assert.True(head.localScale.x > 2.05f && head.GetComponent<Rigidbody>().velocity.magnitude > 10.3f);
    }

    [Fact]
    public void RankingShowsTheThreeLargestByNameAgainAfterPointEightSeconds()
    {
        Play.Enter("SampleScene1");
        Text first = Play.Global.first.GetComponent<Text>();
        Assert.Equal("1 - Viper", first.text);
        GameObject.Find("Mamba").GetComponent<SnakeController>().scale = 4;
        GameObject.FindGameObjectWithTag("Player").GetComponent<SnakeController>().scale = 3;
        // Thirty-five frames (0.7 s) leave the old order; by forty frames (0.8 s) it is redrawn,
        // with Mamba at 4 above Zed at 3 and Viper third.
        Play.Frames(35);
        Assert.Equal("1 - Viper", first.text);
        Play.Frames(5);
        Assert.Equal("1 - Mamba", first.text);
        Assert.Equal("2 - Zed", Play.Global.second.GetComponent<Text>().text);
        Assert.Equal("3 - Viper", Play.Global.third.GetComponent<Text>().text);
    }

    [Fact]
    public void TimerCountsSeventySecondsDownThenTheGameEnds()
    {
        Play.Enter("SampleScene1");
        Global global = Play.Global;
        Assert.Equal("01:10", global.timerText.text);
        global.starttimer();
        // Fifty frames take one second off the display; 69 × 50 more bring it to 00:00.
        Play.Frames(50);
        Assert.Equal("01:09", global.timerText.text);
        Play.Frames(69 * 50);
        Assert.Equal("00:00", global.timerText.text);
        // The win screen is not shown at 00:00 but appears within the next fifty frames, with its
        // particles playing, show_Inter_Ad as the last Android call and gameStart cleared.
        Assert.False(global.youwon.activeSelf);
        Play.Frames(50);
        Assert.True(global.youwon.activeSelf);
        Assert.True(global.WinParticles.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("show_Inter_Ad", AndroidJavaObject.calls[AndroidJavaObject.calls.Count - 1]);
        Assert.False(Global.gameStart);
    }

    [Fact]
    public void CameraFollowsThePlayerSmoothlyAndEasesToNewOffsets()
    {
        Transform head = Play.Enter("SampleScene1").transform.GetChild(0);
        Transform cam = Camera.main.transform;
        // DoSize and two frames put the camera at a height of 20.06; AddOffset(1) raises the
        // target y offset to 21.6 at once.
        cam.GetComponent<CameraFollow>().DoSize();
        Play.Frames(2);
        Assert.Equal(20.06f, cam.position.y, 3);
        cam.GetComponent<CameraFollow>().AddOffset(1);
        Assert.Equal(21.6f, CameraFollow.newyoffset, 3);
        Object.FindObjectOfType<Joystick>().Vertical = 1;
        Play.Global.starttimer();
        Play.Frames(200);
        // After 200 frames of moving forward, the camera trails the head by 11.3 to 14 units on z.
        Assert.InRange(head.position.z - cam.position.z, 11.3f, 14f);
    }

    [Fact]
    public void BackReturnsToTheNameScreen()
    {
        Play.Enter("SampleScene1");
        Play.Global.starttimer();
        // startgame on Global takes effect only after a frame, when the menu scene is active and
        // gameStart is false.
        Play.Global.startgame();
        Engine.Frame();
        Assert.Equal("GiveTheName", SceneManager.GetActiveScene().name);
        Assert.False(Global.gameStart);
    }

    [Fact]
    public void EatingTheTutorialItemPlaysVibratesAndLoadsTheFirstArena()
    {
        SnakeController player = Play.Enter("Tutorial");
        Play.Global.starttimer();
        AudioSource sound = Camera.main.GetComponent<AudioSource>();
        // In the tutorial, eating the item plays the sound, calls the vibrator and loads
        // SampleScene1 by the next frame.
        player.SetContact(Scenes.Circle(player, GameObject.FindGameObjectWithTag("Environement").transform.position, 2000));
        player.BuildMesh();
        Engine.Frame();
        Assert.True(sound.isPlaying);
        Assert.Contains("show_Phone_Vibrator", AndroidJavaObject.calls);
        Assert.Equal("SampleScene1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TutorialMeshFadesInAndOutThenGoesAndWithNoContactItIsEmpty()
    {
        // With no SetContact the tutorial mesh has no triangles but still fades: one frame sets
        // alpha to 1, 25 more bring it to 0, and it is gone within 25 after that.
        Play.Enter("Tutorial").BuildMesh();
        GameObject mesh = GameObject.Find("Mesh");
        Assert.Empty(mesh.GetComponent<MeshFilter>().sharedMesh.triangles);
        Material material = mesh.GetComponent<Renderer>().material;
        material.color = new Color(1, 1, 1, 0);
        Engine.Frame();
        Assert.Equal(1f, material.color.a);
        Play.Frames(25);
        Assert.Equal(0f, material.color.a);
        Assert.True(mesh);
        Play.Frames(25);
        Assert.False(mesh);
    }

    [Fact]
    public void MenuMusicKeepsOneCopyAcrossSceneLoads()
    {
        // Loading Tutorial and then the menu again leaves the first TCSGameBGM alive as the
        // instance, with only one object carrying it.
        Play.Menu();
        TCSGameBGM music = TCSGameBGM.instance;
        Scenes.Load("Tutorial");
        Scenes.Load("GiveTheName");
        Assert.True(music);
        Assert.Same(music, TCSGameBGM.instance);
        Assert.Single(Engine.objects, o => o.GetComponent<TCSGameBGM>() != null);
    }

    [Fact]
    public void TriangulateCoversAConcaveLoopExactlyInEitherWinding()
    {
        // A C shape: a 4 x 4 square less a 3 x 2 notch, so its area is 10.
        List<Vector3> loop = new List<Vector3>();
        // Eight corners give 8 - 2 = 6 triangles, 18 indices, and an area of 16 - 6 = 10.
        foreach (float[] p in new[] { new[] { 0f, 0 }, new[] { 4f, 0 }, new[] { 4f, 1 }, new[] { 1f, 1 }, new[] { 1f, 3 }, new[] { 4f, 3 }, new[] { 4f, 4 }, new[] { 0f, 4 } })
        {
            loop.Add(new Vector3(p[0], 0, p[1]));
        }
        SnakeController snake = new GameObject("Snake").AddComponent<SnakeController>();
        // The increment reverses the loop, so the second pass feeds the same shape in the other
        // winding.
        for (int winding = 0; winding < 2; winding++, loop.Reverse())
        {
            Mesh mesh = snake.Triangulate(loop);
            Assert.Equal(6 * 3, mesh.triangles.Length);
            float area = 0;
            for (int i = 0; i < mesh.triangles.Length; i += 3)
            {
                Vector3 a = mesh.vertices[mesh.triangles[i]], b = mesh.vertices[mesh.triangles[i + 1]], c = mesh.vertices[mesh.triangles[i + 2]];
                // twice is the doubled signed area in the x–z plane; requiring it to be at most
                // zero in both passes means Triangulate orders every triangle the same way
                // whatever the input winding, and subtracting its halves sums the area.
                float twice = (b.x - a.x) * (c.z - a.z) - (b.z - a.z) * (c.x - a.x);
                Assert.True(twice <= 0);
                area -= twice / 2;
                // No triangle reaches into the notch (x > 1, 1 < z < 3).
                Vector3 centre = (a + b + c) / 3;
                Assert.False(centre.x > 1 && centre.z > 1 && centre.z < 3);
            }
            Assert.Equal(10f, area, 4);
        }
        // Two points cannot make a triangle, so the mesh has no vertices.
        Assert.Empty(snake.Triangulate(loop.GetRange(0, 2)).vertices);
    }
}
