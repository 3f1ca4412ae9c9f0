/*
 * The enemy's patrol behaviour steers along the NavMesh path toward the current waypoint and gives
 * full gas unless the turn is too sharp. It advances the waypoint index cyclically once within
 * stoppingDistance. Each tick it also scans enemy-team ships with range-limited rays and hands any
 * visible, intact enemy to the controller's chase state. Movement and steering pause while the
 * controller's wait flag is set, but the target search continues.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class PatrolState : IEnemyState
{
    private readonly StatePatternEnemy stateController;

    public int nextWayPoint;
    public Transform moveTarget;
    public float remainingDistance;
    Vector3 point;

    public float nextPointRadius = 10;

    RaycastHit[] hits;

    // default constructor
    public PatrolState(StatePatternEnemy statePatternEnemy)
    {
        stateController = statePatternEnemy;
    }

    // all state functions are called at MonoBehaviour update
    public void UpdateState()
    {
        Patrol();
    }

    public void ToPatrolState()
    {

    }

    public void ToChaseState(GameShip other)
    {
        stateController.ToChaseState(other);
    }

    public void ToAttackState(GameShip other)
    {

    }

    // moves along the waypoints and switches to the next one once the stopping distance is reached
    void Patrol()
    {
        GetPos();

        // The wait flag only blocks driving and turning. ToChaseState on the controller clears it,
        // so a ship that is spotted leaves its waiting state.
        if (!stateController.wait) Move();
        if (!stateController.wait) BodyRotate();

        LookingForTarget();

        // The distance is measured in the XZ plane only, so height differences are ignored.
        if (stateController.wayPoints == null || stateController.wayPoints.Count == 0) return;

        remainingDistance = Vector2.Distance(new Vector2(stateController.gameObject.transform.position.x, stateController.gameObject.transform.position.z), new Vector2(stateController.wayPoints[nextWayPoint].position.x, stateController.wayPoints[nextWayPoint].position.z));

        if (remainingDistance <= stateController.stoppingDistance)
        {
            // The index wraps around: with three waypoints, index 2 goes back to 0.
            nextWayPoint = (nextWayPoint + 1) % stateController.wayPoints.Count;
        }
    }

    void Move()
    {
        if (stateController.wayPoints == null || stateController.wayPoints.Count == 0) return;

        // The drawn lines show the path from the previous call, since CalculatePath runs only
        // after drawing.
        for (int i = 0; i < stateController.nmp.corners.Length - 1; i++)
        {
            Debug.DrawLine(stateController.nmp.corners[i], stateController.nmp.corners[i + 1], Color.red);
        }

        stateController.navigator.CalculatePath(stateController.wayPoints[nextWayPoint].position, stateController.nmp);

        if (stateController.debug)
            Debug.Log("MOOOOVE 1");

        // When the steering point is more than 20° off the bow, the velocity is zeroed and the
        // earlier gas input is left unchanged. The ship therefore turns before it moves on.
        if (GetSteerAngle() > 20)
        {
            stateController.GetComponent<Rigidbody>().velocity = Vector3.zero;
            return;
        }

        stateController.shipController.GasInput = 1;
    }

    void BodyRotate()
    {
        Vector3 localTarget = stateController.gameObject.transform.InverseTransformPoint(point);

        Vector2 dir = new Vector2(localTarget.x, localTarget.z).normalized;
        float steerAngle = Vector2.Angle(dir, Vector2.up);
        Vector3 cross = Vector3.Cross(dir, Vector2.up);
        // The sign comes from cross.z, which equals dir.x. A point to the right gives positive
        // steer up to 1 at 30° or more. A point 15° left gives −0.5.
        float steer = Mathf.Abs(Mathf.Clamp(steerAngle, 0, 30) / 30 * Mathf.Sign(localTarget.x));

        stateController.shipController.SteerInput = cross.z > 0 ? steer : -steer;
    }

    float GetSteerAngle()
    {
        Vector3 localTarget = stateController.gameObject.transform.InverseTransformPoint(point);

        Vector2 dir = new Vector2(localTarget.x, localTarget.z).normalized;
        float steerAngle = Vector2.Angle(dir, Vector2.up);

        return steerAngle;
    }

    /// <summary>
    /// This breaks after one pass. It needs at least two path corners and otherwise keeps the
    /// previous point.
    /// </summary>
    void GetPos()
    {
        int i = 1;

        while (i < stateController.nmp.corners.Length)
        {
            point = Vector3.Lerp(stateController.nmp.corners[i], stateController.nmp.corners[i - 1], Time.deltaTime * 5);

            break;
        }
    }

    //Ищем цель
    void LookingForTarget()
    {
        SearchTarget();
    }

    /// <summary>
    /// Every enemy-team ship is tested with its own ray from five units above the hull, capped at
    /// attackDistance. Each hit on an intact enemy calls ToChaseState. When several qualify, the
    /// last one in the list becomes the chase target, because each call replaces the previous one.
    /// </summary>
    void SearchTarget()
    {
        List<GameShip> gameShips = GameManager.instance.allGameShips.Where(x => x.team != stateController.thisShip.team).ToList();

        // With no enemy-team ships, the method stops before casting any ray.
        if (gameShips == null || gameShips.Count < 1) return;

        for (int i = 0; i < gameShips.Count; i++)
        {
            RaycastHit hit;

            if (Physics.Raycast(stateController.transform.position + new Vector3(0, 5, 0), (gameShips[i].transform.position - stateController.transform.position).normalized * stateController.attackDistance, out hit, stateController.attackDistance))
            {
                if (hit.collider.transform.GetComponentInParent<GameShip>() != null && IsEnemy(hit.collider.transform.GetComponentInParent<GameShip>()) && !hit.collider.transform.GetComponentInParent<GameShip>().IsDestroy)
                {
                    ToChaseState(hit.collider.transform.GetComponentInParent<GameShip>());
                }
            }
        }
    }

    bool IsEnemy(GameShip target)
    {
        return stateController.thisShip.team != target.team;
    }
}
