/*
 * The enemy's attack behaviour runs on each state tick of the StatePatternEnemy controller. It
 * drops a destroyed or friendly target and steers the hull toward the target. If a ray reaches any
 * ship, it aims every gun. It fires when a range-limited ray from the shooting point hits the
 * target itself, and falls back to chase when it cannot. If no ship is seen, it falls back to
 * patrol. Every transition goes through the controller, which owns the current-state reference.
 */
using UnityEngine;
public class AttackState : IEnemyState
{
    private readonly StatePatternEnemy stateController;

    private GameShip attackTarget;
    Vector3 point;

    /// <summary>
    /// This lifts the visibility ray one unit above the ship's pivot.
    /// </summary>
    Vector3 offset = new Vector3(0, 1, 0);

    // default constructor
    public AttackState(StatePatternEnemy statePatternEnemy)
    {
        stateController = statePatternEnemy;
    }

    // all state functions are called at MonoBehaviour update
    public void UpdateState()
    {
        Attack();
    }

    public void OnTriggerEnter(Collider other)
    {

    }

    public void SetTarget(GameShip attackTarget)
    {
        this.attackTarget = attackTarget;
    }

    public void ToPatrolState()
    {
        stateController.ToPatrolState();
    }

    public void ToChaseState(GameShip other)
    {
        stateController.ToChaseState(other);
    }

    public void ToAttackState(GameShip other)
    {

    }

    bool TargetIsVisible()
    {
        RaycastHit hit;

        // The ray has no length limit, and it counts as visible when the first collider hit
        // belongs to any GameShip, not only the target.
        if (attackTarget != null && Physics.Raycast(stateController.transform.position + offset, attackTarget.transform.position - stateController.transform.position, out hit))
        {
            if (hit.collider.transform.GetComponentInParent<GameShip>() != null) return true;
        }

        return false;
    }

    bool CanHit()
    {
        RaycastHit hit;

        // The ray is capped at attackDistance and succeeds only when the first ship hit is the
        // target itself.
        if (attackTarget != null && Physics.Raycast(stateController.thisShip.fakeShootingPoint.transform.position, (attackTarget.transform.position - stateController.thisShip.fakeShootingPoint.transform.position).normalized * stateController.attackDistance, out hit, stateController.attackDistance))
        {
            if (hit.collider.transform.GetComponentInParent<GameShip>() != null) return hit.collider.transform.GetComponentInParent<GameShip>() == attackTarget;
        }

        return false;
    }

    // we attack the current target while it is visible and can be hit
    void Attack()
    {
        // When the target is cleared, the switch to patrol happens here. The rest of this tick
        // still runs: BodyRotate returns early and TargetIsVisible returns false.
        if (attackTarget.IsDestroy || attackTarget.team == stateController.thisShip.team) attackTarget = null;
        if (attackTarget == null) ToPatrolState();

        BodyRotate();

        if (TargetIsVisible())
        {
            GunRotate();

            if (CanHit())
            {
                stateController.thisShip.Fire(attackTarget.transform, stateController.attackDistance);
            }
            else
            {
                ToChaseState(attackTarget);
            }
        }
        else
        {
            ToPatrolState();
        }
    }

    void GunRotate()
    {
        foreach (ShipGun gun in stateController.thisShip.shipGuns)
        {
            gun.SetTargetPosition(attackTarget.transform.position);
        }
    }

    void BodyRotate()
    {
        if (attackTarget == null) return;

        point = attackTarget.transform.position;

        Vector3 localTarget = stateController.gameObject.transform.InverseTransformPoint(point);

        // The target is flattened to the local XZ plane. For example, local (1, 0, 1) gives 45°,
        // which is clamped to 30 and gives steer 1. A target 15° to the left gives 15/30 × −1 =
        // −0.5.
        Vector2 dir = new Vector2(localTarget.x, localTarget.z).normalized;
        float steerAngle = Vector2.Angle(dir, Vector2.up);
        float steer = Mathf.Clamp(steerAngle, 0, 30) / 30 * Mathf.Sign(localTarget.x);

        stateController.shipController.SteerInput = steer;
    }
}
