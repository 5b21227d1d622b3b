using UnityEngine;

/// <summary>
/// One skin: the head's material and the colour of the loops its snake closes.
/// </summary>
[System.Serializable]
public class PlayerMaterial
{
    public Material mat;
    public Color col;
}
