using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DestructorBehaviour : MonoBehaviour
{
    public GameObject explosionparticle; // Explosion effect.
    public Texture2D texture; // The texture of the body/tail prefab.
    public Color color; // The color that matches the color of the body/tail prefab.
    public SnakeController controller;
    private float _timer;

    // Start is called before the first frame update
    private void Start()
    {
        // Only one fade path runs per scene: scenes whose name contains "SampleScene" fade in
        // Update, and every other scene uses this coroutine.
        if (!SceneManager.GetActiveScene().name.Contains("SampleScene"))
            StartCoroutine("FadeInOut");
    }

    /// <summary>
    ///     Coroutine.
    ///     Fades the object in and out, then destroys it.
    /// </summary>
    private IEnumerator FadeInOut()
    {
        // Fade in object render.
        GetComponent<Renderer>().material.DOFade(1, 0.5f);
        yield return new WaitForSecondsRealtime(0.5f);

        // Fade out object render.
        GetComponent<Renderer>().material.DOFade(0, 0.5f);
        yield return new WaitForSecondsRealtime(0.5f);

        // Destroys the object after fading out.
        Destroy(gameObject);
    }

    // Update is called once per frame
    private void Update()
    {
        if (SceneManager.GetActiveScene().name.Contains("SampleScene"))
        {
            _timer += Time.deltaTime;

            // Alpha falls linearly over one second. For example, when _timer is 0.25, alpha is
            // 0.75.
            Color temp = new Color(color.r, color.g, color.b, 1 - _timer / 1f);

            // Sets the fading color on the texture.
            texture.SetPixel(0, 0, temp);
            // SetPixel changes only take effect on the GPU after Apply.
            texture.Apply();

            // Changes texture.
            GetComponent<Renderer>().material.mainTexture = texture;

            if (_timer > 1f)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    ///     Detects overlap of another object.
    ///     In environment tag destroys other object.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        // The tag is compared exactly as spelled here, so the editor tag must match this spelling.
        if (col.gameObject.tag == "Environement")
        {
            if (SceneManager.GetActiveScene().name.Contains("SampleScene"))
            {
                // Grows by two bodies.
                controller.Grow(2);

                // Non-player snakes only grow. The camera, ranking, sound and vibration are for
                // the player only.
                if (controller.gameObject.tag == "Player")
                {
                    Camera.main.GetComponent<CameraFollow>().DoSize();
                    Camera.main.GetComponent<Global>().RankRefresh();
                    Camera.main.GetComponent<AudioSource>().Play();
                    vibrator();
                }
            }
            else if (SceneManager.GetActiveScene().name == "Tutorial")
            {
                Camera.main.GetComponent<AudioSource>().Play();
                vibrator();
            }

            // Explosion effect.
            Instantiate(explosionparticle, col.gameObject.transform.GetChild(0).transform.position,
                transform.rotation);

            // Destroys the object being overlapped.
            Destroy(col.gameObject);
        }
    }
    
    private void vibrator()
    {
        AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
        // The current Android activity must define this method.
        javaObject.Call("show_Phone_Vibrator");
    }
}
