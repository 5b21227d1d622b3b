using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Triangulates a loop polygon lying in the x/z plane by ear clipping.
/// </summary>
public static class MeshUtils
{
    /// <summary>
    /// Fills vertices and indices with the polygon's triangles, concave or not, in either winding.
    /// Points closer than minDistance to the last kept one are skipped; fewer than three points
    /// left give no triangles. Each triangle is clockwise seen from above, so it faces up.
    /// </summary>
    public static void TriangulatePoly(List<Vector3> points, float minDistance, ref List<Vector3> vertices, ref List<int> indices)
    {
        vertices.Clear();
        indices.Clear();
        foreach (Vector3 p in points)
        {
            if (vertices.Count == 0 || (p - vertices[vertices.Count - 1]).magnitude >= minDistance)
            {
                vertices.Add(p);
            }
        }
        // The loop closes on itself, so a last point on top of the first goes too.
        if (vertices.Count > 1 && (vertices[0] - vertices[vertices.Count - 1]).magnitude < minDistance)
        {
            vertices.RemoveAt(vertices.Count - 1);
        }
        if (vertices.Count < 3)
        {
            vertices.Clear();
            return;
        }
        // Positive twice-area: counter-clockwise seen from above. The corners are walked that way.
        float area = 0;
        for (int i = 0; i < vertices.Count; i++)
        {
            area += Cross(Vector3.zero, vertices[i], vertices[(i + 1) % vertices.Count]);
        }
        List<int> left = new List<int>();
        for (int i = 0; i < vertices.Count; i++)
        {
            left.Add(area > 0 ? i : vertices.Count - 1 - i);
        }
        // Clips one ear at a time. A loop that crosses itself may have none; then the corner at
        // hand is clipped anyway once every corner has been tried.
        int tried = 0;
        for (int i = 0; left.Count > 3;)
        {
            int n = left.Count;
            int a = left[(i + n - 1) % n], b = left[i % n], c = left[(i + 1) % n];
            if (tried >= n || IsEar(vertices, left, a, b, c))
            {
                indices.Add(a);
                indices.Add(c);
                indices.Add(b);
                left.RemoveAt(i % n);
                tried = 0;
            }
            else
            {
                i++;
                tried++;
            }
        }
        indices.Add(left[0]);
        indices.Add(left[2]);
        indices.Add(left[1]);
    }

    /// <summary>
    /// A counter-clockwise (or flat) corner with no other corner strictly inside its triangle.
    /// </summary>
    private static bool IsEar(List<Vector3> v, List<int> left, int a, int b, int c)
    {
        if (Cross(v[a], v[b], v[c]) < 0)
        {
            return false;
        }
        foreach (int p in left)
        {
            if (p != a && p != b && p != c && Cross(v[a], v[b], v[p]) > 0 && Cross(v[b], v[c], v[p]) > 0 && Cross(v[c], v[a], v[p]) > 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Twice the signed area of abc in x/z: positive when counter-clockwise seen from above.
    /// </summary>
    private static float Cross(Vector3 a, Vector3 b, Vector3 c)
    {
        return (b.x - a.x) * (c.z - a.z) - (b.z - a.z) * (c.x - a.x);
    }
}
