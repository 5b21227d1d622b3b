/*
 * Each physics step moves the camera part way toward a point offset from FollowedObject at a fixed
 * height, then eases the Y and Z offsets toward shared static targets that DoSize and AddOffset
 * change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CameraFollow : MonoBehaviour
{
    public Transform FollowedObject;
    public float Yoffset;
    public float Zoffset;
    public float Xoffset;
    /// <summary>
    /// These are static, so every CameraFollow shares the same targets.
    /// </summary>
    static public float newxoffset;
    static public float newyoffset;
    static public float newzoffset;
    public GameObject SizeUp;
    public float FollowingSmoothness;

    void Start()
    {
        Application.targetFrameRate = 60;

        newxoffset = Xoffset;
        newyoffset = Yoffset;
        newzoffset = Zoffset;
    }

    public void DoSize()
    {
        StartCoroutine("DoSizeUp");
    }
    /// <summary>
    /// The body runs once when the coroutine starts, so a target of 10 becomes 10.3.
    /// </summary>
    IEnumerator DoSizeUp() {
        newyoffset *= 1.03f;
        newzoffset *= 1.03f;

        return null;
    }

    void FixedUpdate()
    {
        Vector3 newPos = new Vector3(FollowedObject.position.x + Xoffset, Yoffset, FollowedObject.position.z + Zoffset);



        // A FollowingSmoothness of 0 leaves the camera still, and 1 snaps it to newPos.
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, newPos, FollowingSmoothness);

        transform.position = smoothedPosition;


        // Only Y is compared, so Z eases only while Y still differs from its target.
        if(Yoffset != newyoffset)
        {
            // With a 0.02 step, t is 2 and is clamped to 1, so the offset jumps to its target.
            Yoffset = Mathf.Lerp(Yoffset, newyoffset, Time.fixedDeltaTime * 100f);
            Zoffset = Mathf.Lerp(Zoffset, newzoffset, Time.fixedDeltaTime * 100f);
        }

    }
    public void AddOffset(float val)
    {
        newyoffset += val;
        newzoffset -= val;
    }
}
