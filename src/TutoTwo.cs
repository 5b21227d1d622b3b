using UnityEngine;
using UnityEngine.SceneManagement;

public class TutoTwo : MonoBehaviour
{
    private void OnDestroy()
    {
        // Cleared before requesting the load, so the next scene reads gameStart as false.
        Global.gameStart = false;

        // Only an eaten item moves on; when its scene unloads, the load already asked for stands.
        if (gameObject.scene.isLoaded)
        {
            SceneManager.LoadScene("SampleScene1");
        }
    }
}
