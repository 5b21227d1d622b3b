// Stand-in for the on-screen joystick pack's Joystick: whoever plays the touch input sets
// Horizontal and Vertical (-1..1), and the snake reads them.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public float Horizontal;
    public float Vertical;
}
