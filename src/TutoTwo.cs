using UnityEngine;
using UnityEngine.SceneManagement;

public class TutoTwo : MonoBehaviour
{
    public TutoTwo()
    {
    }
    private void OnDestroy()
    {
        // Cleared before requesting the load, so the next scene reads gameStart as false.
        Global.gameStart = false;

        SceneManager.LoadScene("SampleScene1");
    }
}
