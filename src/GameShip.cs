using System.Linq;
using UnityEngine;

/// <summary>
/// A ship in battle: the player's or a bot's. It takes damage, dies once, fires its guns at a
/// target, launches torpedoes and repairs with a kit.
/// </summary>
public class GameShip : GameUnit
{
    public string shipName;
    public bool isAi;
    public bool canControl = true;
    public float maxMovementSpeed;
    /// <summary>
    /// The player's guns lock onto the nearest enemy within this distance, a little beyond the
    /// bots' attack distance of 200.
    /// </summary>
    public float fireDistance = 250;

    public IngameTankInfo ingameTankInfo;
    public TorpedoLauncher torpedoLauncher;
    public ShipGun[] shipGuns;
    public Transform fakeShootingPoint;
    public Rigidbody rigidBody;

    public ArmorIndicator ArmorIndicator { get; private set; }
    public GameShipStats UnitStats { get; private set; }
    public ShipController ShipController { get; private set; }

    private void Awake()
    {
        ArmorIndicator = GetComponentInChildren<ArmorIndicator>();
        UnitStats = GetComponent<GameShipStats>();
        ShipController = GetComponent<ShipController>();
    }

    private void Start()
    {
        foreach (var gun in shipGuns)
        {
            gun.Init();
        }
        torpedoLauncher.Init();
    }

    public override void TakeDamage(float dmg)
    {
        if (IsDestroy)
        {
            return;
        }

        UnitStats.CurrentArmor -= dmg;
        ArmorIndicator.Value = UnitStats.CurrentArmor;
        if (ingameTankInfo != null)
        {
            ingameTankInfo.Value = UnitStats.CurrentArmor;
        }

        if (UnitStats.CurrentArmor <= 0)
        {
            Death();
        }
    }

    public override void Death()
    {
        base.Death();
        GameManager.instance.exlosionSnd.Play();
        if (ingameTankInfo != null)
        {
            ingameTankInfo.avatarDead.gameObject.SetActive(true);
        }
        rigidBody.velocity = Vector3.zero;

        if (this == GameManager.instance.playerShip)
        {
            GameManager.instance.Lose();
        }
        else if (team != GameManager.instance.playerShip.team && MissionManager.instance != null)
        {
            MissionManager.instance.EnemyShipDestroyed(this);
        }
    }

    /// <summary>
    /// Every gun that has reloaded aims at the target and fires; each shot deals the machine gun
    /// damage.
    /// </summary>
    public void Fire(Transform target, float distance)
    {
        if (Vector3.Distance(transform.position, target.position) > distance)
        {
            return;
        }

        GameUnit unit = target.GetComponentInParent<GameUnit>();
        foreach (var gun in shipGuns.Where(x => !x.Reloading))
        {
            gun.SetTargetPosition(target.position);
            gun.Fire(false, this);
            if (unit != null)
            {
                unit.TakeDamage(UnitStats.MachineGunDamage);
            }
        }
    }

    /// <summary>
    /// The player's gun button: locks the nearest living enemy ship or target building in range.
    /// </summary>
    public void Fire()
    {
        GameUnit target = FindObjectsOfType<GameUnit>()
            .Where(x => x.team != team && !x.IsDestroy && (x is GameShip || x is GameGroundBuilding))
            .Where(x => Vector3.Distance(x.transform.position, transform.position) <= fireDistance)
            .OrderBy(x => Vector3.Distance(x.transform.position, transform.position))
            .FirstOrDefault();

        if (target == null)
        {
            return;
        }

        GameManager.instance.targetImage.gameObject.SetActive(true);
        GameManager.instance.targetImage.GetComponent<TargetPointer>().target = target.transform;
        Fire(target.transform, fireDistance);
    }

    public void TorpedoLaunch()
    {
        torpedoLauncher.Fire(false, this);
    }

    public void Heal()
    {
        RepairKit repairKit = DataContainer.instance.playerData.shopItems.repairKit;
        if (repairKit.Amount <= 0)
        {
            return;
        }

        repairKit.Amount -= 1;
        UnitStats.CurrentArmor = ArmorIndicator.MaxValue;
        ArmorIndicator.Value = UnitStats.CurrentArmor;
        ingameTankInfo.Value = UnitStats.CurrentArmor;
        GuiManager.instance.repairKitAmount.text = repairKit.Amount.ToString();

        // Saved so the spent kit stays spent.
        DataContainer.instance.SaveData.Save();
    }
}
