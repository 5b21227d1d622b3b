/*
 * Steers a computer-controlled snake toward random target points ahead of its head, easing its
 * velocity toward each target every frame. The base SnakeController still lays the body along the
 * head's path.
 */
using UnityEngine;
using UnityEngine.AI;

public class AIController : SnakeController
{
    public float wanderStep = 2f;
    public float wanderRadius;
    public Vector3 wanderPoint;
    private NavMeshAgent agent;
    public bool tracking;
    public Vector3 trackedPoint;
    protected override void Start()
    {
        base.Start();
        agent = transform.GetChild(0).GetComponent<NavMeshAgent>();
        wanderPoint = RandomWanderPoint();
    }

    protected override void Update()
    {
        base.Update();
        // A new target is picked once the head is closer than wanderStep, so the snake keeps
        // moving on to new points.
        if ((Head.position - wanderPoint).magnitude < wanderStep)
        {
            wanderPoint = RandomWanderPoint();
        }
        Debug.DrawRay(wanderPoint, Vector3.up * 5, Color.red, 2);
    }

    protected override void Move()
    {

        // Lerp with 0.02 moves the stored velocity a small step toward the offset to the target,
        // so the heading turns gradually; normalizing then sets its length to _targetSpeed.
        Vector3 direction = Vector3.Lerp(storedVelocity, (wanderPoint - Head.position), 0.02f).normalized * _targetSpeed;
        if (direction.magnitude > 0.1f)
        {
            storedVelocity = direction;
        }
        HeadBody.velocity = storedVelocity;
        HeadBody.transform.rotation = Quaternion.LookRotation(HeadBody.velocity);
        HeadBody.transform.localScale = Vector3.one * _targetScale;

    }

    private Vector3 RandomWanderPoint()
    {
        Vector3 point = Head.position + Head.forward * 5 + Random.insideUnitSphere * wanderRadius;
        // Beyond 50 units from the origin the point is scaled by 0.8, which pulls it toward the
        // origin and keeps wandering snakes inward.
        if (Head.position.magnitude > 50f)
        {
            point *= .8f;
        }
        point.y = transform.position.y;
        return point;
    }
}
