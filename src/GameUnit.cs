/*
 * Base for units: it holds the team and a destroyed flag, plus empty virtual hooks for damage,
 * attack and death. Death here only marks the unit destroyed, and subclasses build on it.
 */
using UnityEngine;

public class GameUnit : MonoBehaviour
{
    public ShipProps.AllyType team;
    bool _isDestroy;

    public bool IsDestroy
    {
        get { return _isDestroy; }
        set { _isDestroy = value; }
    }

    public virtual void TakeDamage(float dmg)
    {

    }

    public virtual void DealDamage()
    {


    }


    public virtual void Attack()
    {

    }

    public virtual void Death()
    {
        IsDestroy = true;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
