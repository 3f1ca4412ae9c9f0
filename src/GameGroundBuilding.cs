/*
 * Destructible ground building whose armor, 50 by default, drops with each hit and is mirrored to
 * a child armor indicator. At zero or below it plays the explosion sound, shows the destroyed
 * effect and reports itself to the mission manager if one exists. Init should run first so the
 * indicator's maximum matches the starting armor.
 */
using UnityEngine;

public class GameGroundBuilding : GameUnit
{
    public ArmorIndicator armorIndicator;

    public GameObject destroydEffect;

    internal float CurrentArmor = 50;

    private void Awake()
    {
        armorIndicator = GetComponentInChildren<ArmorIndicator>();
    }

    [ContextMenu("TakeDamage")]
    public void TakeTestDamage()
    {
        TakeDamage(10);
    }

    public override void TakeDamage(float damage)
    {
        CurrentArmor -= damage;

        if(armorIndicator != null)
        {
            armorIndicator.Value = CurrentArmor;
        }

        // With the default 50 armor, five TakeTestDamage calls of 10 bring it to exactly 0, which
        // triggers Death.
        if (CurrentArmor <= 0)
        {
            Death();
        }
    }


    [ContextMenu("Death")]
    public override void Death()
    {
        base.Death();
        GameManager.instance.exlosionSnd.Play();
        destroydEffect.SetActive(true);

        if(MissionManager.instance != null)
        {
            MissionManager.instance.EnemyDefenceDestroyed(this);
        }
    }

    internal virtual void Init()
    {
        if (armorIndicator != null)
        {
            armorIndicator.Value = CurrentArmor;
            armorIndicator.MaxValue = CurrentArmor;
        }
    }
}
