/*
 * Moves a snake whose first child is the head and whose later children are body nodes. Each frame
 * Move steers the head, its positions are recorded into path at steps of EdgeLength, and each body
 * node is placed at successive multiples of NodeSpacing along that path. Grow raises scale and
 * speed, and the live values climb toward them over time. A contact point stored on the path lets
 * BuildMesh and BuildMeshConverge turn a loop of path points into a trigger mesh object.
 */
using System.Collections.Generic;
using UnityEngine;

public class SnakeController : MonoBehaviour
{
    public PlayerId playerId;
    public GameObject nodePrefab;

    protected Rigidbody HeadBody;
    private Joystick joystick;
    private Transform _head;
    /// <summary>
    /// Base gap between nodes; the real gap is this times _targetScale.
    /// </summary>
    [Range(1f, 10f)]
    public float _nodeSpacing = 1.5f;
    /// <summary>
    /// Number of path samples recorded per node gap, so EdgeLength is NodeSpacing divided by this.
    /// </summary>
    [Range(1, 10)]
    public int curveResoluiton = 5;
    [Range(1, 50f)]
    public float speed = 10f;
    /// <summary>
    /// _targetSpeed and _targetScale are the live values; Update only raises them toward speed and
    /// scale.
    /// </summary>
    protected float _targetSpeed = 10f;
    protected float _targetScale = 2f;
    [Range(1f, 5f)]
    public float scale = 2f;

    protected Vector3 storedVelocity = Vector3.forward;

    private int nodeCount = 1;
    /// <summary>
    /// Recorded head positions, newest at index 0, trimmed below PathLength after each insert.
    /// </summary>
    private List<Vector3> path = new List<Vector3>();

    public Vector3 contactHead = Vector3.zero;
    public Vector3 contactTail = Vector3.zero;
    /// <summary>
    /// Indexes the Global list on the main camera by playerId's position, so PlayerMaterials needs
    /// an entry for each PlayerId in use.
    /// </summary>
    public PlayerMaterial CurrentMaterial { get { return Camera.main.GetComponent<Global>().PlayerMaterials[(int)playerId]; } }

    private float NodeSpacing { get { return _nodeSpacing * _targetScale; } }
    public Material DestructionColor { get { return Head.GetComponent<MeshRenderer>().sharedMaterial; } }
    private float EdgeLength { get { return NodeSpacing / curveResoluiton; } }
    private int PathLength { get { return (nodeCount * curveResoluiton); } }
    protected Transform Head
    {
        get
        {
            if (_head == null)
            {
                _head = transform.GetChild(0);
            }
            return _head;
        }
    }
    private Transform EndNode { get { return transform.GetChild(transform.childCount - 1); } }

    protected virtual void Start()
    {
        if (gameObject.tag == "Player")
        {
            // PlayerId is zero-based while CurrentChar starts at 1, so character 1 maps to
            // player1.
            playerId = (PlayerId)PlayerPrefs.GetInt("CurrentChar") - 1;
        }
        Head.GetComponent<MeshRenderer>().material = CurrentMaterial.mat;
        joystick = FindObjectOfType<Joystick>();
        HeadBody = transform.GetChild(0).GetComponent<Rigidbody>();
        // Seeds the path with copies of the head position so the layout loop has points before the
        // head moves; PathLength is 5 here, with one node and the default resolution.
        for (int i = 0; i < this.PathLength; i++)
        {
            path.Add(transform.GetChild(0).transform.position);
        }
        // Adds 29 starting nodes; the six added first (i from 0 to 5), nearest the head, lose
        // their colliders.
        for (int i = 0; i < 29; i++)
        {
            this.AddNode(i > 5);
        }

        _targetScale = scale;
        _targetSpeed = speed;
    }

    protected virtual void Update()
    {
        Move();
        // Scale rises 0.2 per second and speed 1 per second until each reaches or slightly passes
        // its target.
        if (_targetScale < this.scale)
        {
            this._targetScale += 0.2f * Time.deltaTime;
        }
        if (_targetSpeed < speed)
        {
            _targetSpeed += 1f * Time.deltaTime;
        }
        if (contactTail != Vector3.zero)
        {
            Debug.DrawRay(contactTail, Vector3.up * 2, Color.red);
            // A contact point is dropped once it has scrolled off the end of path.
            if (!path.Contains(contactTail))
            {
                contactTail = Vector3.zero;
                contactHead = Vector3.zero;
            }
        }

        float distance = (this.Head.position - path[0]).magnitude;
        // A sample is recorded only after the head has moved EdgeLength from the last one;
        // distance then restarts at 0 so the walk below measures from the new head sample.
        if (distance >= this.EdgeLength)
        {
            path.Insert(0, Head.position);
            if (path.Count >= PathLength)
                path.RemoveAt(path.Count - 1);
            distance = 0;
        }

        int childIdx = 1;
        // Walks the path adding up length, placing node k where the total first reaches k *
        // NodeSpacing, pulled back along that segment by the overshoot. Example: NodeSpacing 3 and
        // a total of 3.4 on a segment of length 1 give t = 0.4, a point 0.4 from path[i] toward
        // path[i-1].
        for (int i = 1; i < path.Count && childIdx < transform.childCount; i++)
        {
            distance += (path[i] - path[i - 1]).magnitude;
            if (distance >= (childIdx * NodeSpacing))
            {
                float diff = distance - (childIdx * NodeSpacing);
                float t = diff / (path[i] - path[i - 1]).magnitude;
                transform.GetChild(childIdx).position = Vector3.Lerp(path[i], path[i - 1], t);
                Vector3 dir = path[i] - path[i - 1];
                if (dir.magnitude > 0)
                {
                    transform.GetChild(childIdx).rotation = Quaternion.Lerp(transform.GetChild(childIdx).rotation, Quaternion.LookRotation(dir), 0.5f);
                }
                transform.GetChild(childIdx).localScale = Vector3.one * _targetScale;
                childIdx++;
            }
        }
        // Nodes past the recorded length stack on the node before them, which is why a fresh snake
        // starts piled at the head.
        for (; childIdx < transform.childCount; childIdx++)
        {
            transform.GetChild(childIdx).position = transform.GetChild(childIdx - 1).position;
            transform.GetChild(childIdx).rotation = transform.GetChild(childIdx - 1).rotation;
            transform.GetChild(childIdx).localScale = transform.GetChild(childIdx - 1).localScale;
        }
    }
    protected virtual void Move()
    {

        if (Global.gameStart)
        {
            // A centred stick normalizes to zero and fails the 0.1 check, so the head keeps its
            // last velocity and never stops.
            Vector3 direction = new Vector3(joystick.Horizontal, 0, joystick.Vertical).normalized * _targetSpeed;
            if (direction.magnitude > 0.1f)
            {
                storedVelocity = direction;
            }
            HeadBody.velocity = storedVelocity;
            HeadBody.transform.rotation = Quaternion.LookRotation(HeadBody.velocity);
            HeadBody.transform.localScale = Vector3.one * _targetScale;
        }
    }
    public void Grow(int count)
    {
        // Each growth adds 0.4 to the scale target and 2 to the speed target, and Update eases the
        // live values toward them.
        scale += .4f;
        speed += 2f;
        transform.GetChild(0).transform.position = new Vector3(transform.GetChild(0).transform.position.x, transform.GetChild(0).transform.position.y + .1f, transform.GetChild(0).transform.position.z);
        for (int i = 0; i < count; i++)
        {
            this.AddNode();
        }
        Camera.main.GetComponent<CameraFollow>().AddOffset(1f);
    }
    private void AddNode(bool collider = true)
    {
        // A higher nodeCount raises PathLength by curveResoluiton, so path keeps enough samples to
        // reach the new node.
        nodeCount++;
        // The tail is read before the new node becomes the last child.
        Transform end = EndNode;
        GameObject node = Instantiate(nodePrefab, transform);
        Transform t = node.transform;
        // The new node starts on the old tail, and Update moves it into place on the next frame.
        t.position = end.position;
        t.rotation = end.rotation;
        node.GetComponent<Renderer>().material = Head.GetComponent<Renderer>().material;
        if (!collider)
        {
            Destroy(node.GetComponent<Collider>());
        }
    }

    /// <summary>
    /// Matches with Equals, so only a point taken from path itself is found; -1 once it has
    /// scrolled off.
    /// </summary>
    private int IdxOfContact(Vector3 c)
    {
        return path.IndexOf(c);
    }

    public void BuildMesh()
    {
        List<Vector3> points = new List<Vector3>();

        // Collects samples from the newest up to, but not including, the contact tail; if the tail
        // is no longer in path, IndexOf gives -1 and the polygon is empty.
        for (int i = 0; i < IdxOfContact(contactTail); i++)
        {
            points.Add(path[i]);
        }
        CreateMeshObject(Triangulate(points));
    }
    public enum PlayerId
    {
        player1,
        player2,
        player3,
        player4,
        player5,
        player6
    }
    public void SetContact(Transform c)
    {
        // The touched node's sibling index selects the sample at that node's distance along the
        // body, and path[0] records where the head was.
        contactTail = path[GetContactIdx(c.GetSiblingIndex())];
        contactHead = path[0];
    }
    public int GetContactIdx(int idx)
    {

        // Node k lies k * NodeSpacing from the head, so the walk returns the first sample at or
        // past that length, or the last index if the path is shorter. It also sets contactTail to
        // the oldest sample, which SetContact then overwrites.
        float cs = (idx) * NodeSpacing;
        float distance = (this.Head.position - path[0]).magnitude;
        contactTail = path[path.Count - 1];
        for (int i = 1; i < path.Count; i++)
        {
            distance += (path[i] - path[i - 1]).magnitude;
            if (distance >= cs)
            {
                return i;

            }
        }
        return path.Count - 1;

    }
    public void BuildMeshConverge(Transform c)
    {
        List<Vector3> points = new List<Vector3>();
        int cif = 0;
        int h = IdxOfContact(contactHead);
        int t = IdxOfContact(contactTail);
        int i = GetContactIdx(c.GetSiblingIndex());
        // If the touched sample i is newer than the tail t, the polygon is path[0] to path[i-1].
        // Otherwise it is the samples before min(h, i), followed by t+1 up to i in ascending
        // order, because each insert lands at the same index. Example: h=2, i=8, t=5 gives path 0,
        // 1, 6, 7, 8.
        if (i < t)
        {
            for (; cif < i; cif++)
            {
                points.Add(path[cif]);
            }
        }
        else
        {
            for (; cif < h && cif < i; cif++)
            {
                points.Add(path[cif]);
            }
            if (points.Count < i)
            {
                int _c = points.Count;
                for (int j = i; j > t; j--)
                {
                    points.Insert(_c, path[j]);
                }
            }
        }
        CreateMeshObject(Triangulate(points));
    }

    /// <summary>
    /// Unity requires a convex MeshCollider before it can act as a trigger. The colour comes from a
    /// one-pixel texture, and DestructorBehaviour receives this controller, the colour and the
    /// explosion prefab.
    /// </summary>
    public void CreateMeshObject(Mesh mesh)
    {
        GameObject chunkObj = new GameObject("Mesh");
        MeshFilter meshFilter = chunkObj.AddComponent<MeshFilter>();
        MeshRenderer meshRenderer = chunkObj.AddComponent<MeshRenderer>();
        DestructorBehaviour behaviour = chunkObj.AddComponent<DestructorBehaviour>();

        meshFilter.sharedMesh = mesh;

        MeshCollider meshCollider = chunkObj.AddComponent<MeshCollider>();
        meshRenderer.material = new Material(Shader.Find("Unlit/Transparent"));
        Texture2D tex = new Texture2D(1, 1);
        tex.SetPixel(0, 0, CurrentMaterial.col);
        tex.Apply();
        meshRenderer.material.mainTexture = tex;
        meshCollider.convex = true;
        meshCollider.isTrigger = true;
        behaviour.explosionparticle = Camera.main.GetComponent<Global>().explosionColor;
        behaviour.color = CurrentMaterial.col;
        behaviour.texture = tex;
        behaviour.controller = this;

    }
    /// <summary>
    /// MeshUtils.TriangulatePoly fills the vertex and index lists from the point loop, and normals
    /// are recalculated because none are supplied.
    /// </summary>
    public Mesh Triangulate(List<Vector3> points)
    {

        Mesh mesh = new Mesh();
        mesh.name = "Generated Poly";
        List<Vector3> meshVertices = new List<Vector3>();
        List<int> indices = new List<int>();
        MeshUtils.TriangulatePoly(points, 0.1f, ref meshVertices, ref indices);
        mesh.vertices = meshVertices.ToArray();
        mesh.triangles = indices.ToArray();

        mesh.RecalculateNormals();
        return mesh;
    }
}
