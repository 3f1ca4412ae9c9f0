/*
 * The enemy's chase behaviour runs on each state tick. It picks a steering point from the shared
 * NavMesh path and turns the hull toward it. It aims the guns at the target and then decides what
 * to do next. If the target is visible and hittable, it switches to attack. If it is visible but
 * blocked or out of range, it drives along a freshly calculated path. If it is lost or destroyed,
 * it returns to patrol. The path in the controller's nmp is shared with PatrolState.
 */
using UnityEngine;

public class ChaseState : IEnemyState
{
    private readonly StatePatternEnemy stateController;

    Vector3 point;

    GameShip chaseTarget;
    Vector3 offset = new Vector3(0, 1, 0);

    // default constructor
    public ChaseState(StatePatternEnemy statePatternEnemy)
    {
        stateController = statePatternEnemy;
    }

    // all state functions are called at MonoBehaviour update
    public void UpdateState()
    {
        Chase();
    }

    /// <summary>
    /// GetPos and BodyRotate use the path from the previous tick, because Move recalculates it only
    /// at the end, inside CheckTarget.
    /// </summary>
    void Chase()
    {
        GetPos();
        BodyRotate();
        GunRotate();
        CheckTarget();
    }

    /// <summary>
    /// If the steering point is more than 20° off the bow, the velocity is zeroed and no gas is
    /// applied. The ship then turns nearly in place instead of driving in a wide arc.
    /// </summary>
    void Move()
    {
        stateController.navigator.CalculatePath(chaseTarget.transform.position, stateController.nmp);

        if (GetSteerAngle() > 20)
        {
            stateController.GetComponent<Rigidbody>().velocity = Vector3.zero;
            return;
        }

        for (int i = 0; i < stateController.nmp.corners.Length - 1; i++)
        {
            Debug.DrawLine(stateController.nmp.corners[i], stateController.nmp.corners[i + 1], Color.yellow);
        }

        stateController.shipController.GasInput = 1;
    }

    void BodyRotate()
    {
        Vector3 localTarget = stateController.gameObject.transform.InverseTransformPoint(point);

        Vector2 dir = new Vector2(localTarget.x, localTarget.z).normalized;
        float steerAngle = Vector2.Angle(dir, Vector2.up);
        // For a vector (x, y, 0) crossed with up, z equals x. So a positive cross.z means the
        // point is to the right and the steer stays positive. For example, local (−1, 0, 1) gives
        // 45°, clamped to 1, with cross.z −0.707, so steer is −1.
        Vector3 cross = Vector3.Cross(dir, Vector2.up);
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
    /// The loop runs at most once. With two or more corners, the point sits at corner 1, pulled
    /// toward corner 0 by deltaTime × 5, which is about 0.08 at 60 fps. With fewer corners, the
    /// point keeps its old value.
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

    void GunRotate()
    {
        foreach (ShipGun gun in stateController.thisShip.shipGuns)
        {
            gun.SetTargetPosition(chaseTarget.transform.position);
        }
    }

    public void ToPatrolState()
    {
        stateController.ToPatrolState();
    }

    public void ToChaseState(GameShip other)
    {

    }

    /// <summary>
    /// After the switch, the ship's linear and angular velocity and its gas and steer inputs are
    /// zeroed, so it stops and fires from a standstill.
    /// </summary>
    public void ToAttackState(GameShip other)
    {
        stateController.ToAttackState(other);

        stateController.thisShip.rigidBody.velocity = Vector3.zero;
        stateController.thisShip.rigidBody.angularVelocity = Vector3.zero;
        stateController.thisShip.ShipController.GasInput = 0;
        stateController.thisShip.ShipController.SteerInput = 0;
    }

    bool TargetIsVisible()
    {
        RaycastHit hit;

        if (chaseTarget != null && Physics.Raycast(stateController.transform.position + offset, chaseTarget.transform.position - stateController.transform.position, out hit))
        {
            if (hit.collider.transform.GetComponentInParent<GameShip>() != null) return true;
        }

        return false;
    }

    bool CanHit()
    {
        RaycastHit hit;

        Debug.DrawRay(stateController.thisShip.fakeShootingPoint.transform.position, (chaseTarget.transform.position - stateController.thisShip.fakeShootingPoint.transform.position).normalized * stateController.attackDistance, Color.magenta);

        // The ray is limited to attackDistance, as in AttackState, so a farther target is chased.
        if (chaseTarget != null && Physics.Raycast(stateController.thisShip.fakeShootingPoint.transform.position, (chaseTarget.transform.position - stateController.thisShip.fakeShootingPoint.transform.position).normalized * stateController.attackDistance, out hit, stateController.attackDistance))
        {
            if (hit.collider.transform.GetComponentInParent<GameShip>() != null) return hit.collider.transform.GetComponentInParent<GameShip>() == chaseTarget;
        }

        return false;
    }

    /// <summary>
    /// A destroyed target is cleared and patrol is requested, but the checks below still run this
    /// tick. TargetIsVisible then returns false and asks for patrol again.
    /// </summary>
    void CheckTarget()
    {
        if (chaseTarget.IsDestroy) chaseTarget = null;
        if (chaseTarget == null) ToPatrolState();

        if (TargetIsVisible())
        {
            if (CanHit())
            {
                ToAttackState(chaseTarget);
            }
            else
            {
                Move();
            }
        }
        else
        {
            ToPatrolState();
        }
    }

    public void SetChaseTarget(GameShip chaseTarget)
    {
        this.chaseTarget = chaseTarget;
    }

}
