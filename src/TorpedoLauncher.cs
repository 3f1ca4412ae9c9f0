/*
 * Gun that launches torpedo prefabs from its own position and rotation. The overridden Fire is the
 * stored-ammo path: it spends one stored torpedo, updates the HUD count and saves, using the
 * parent ship's torpedo damage. The four-argument overload is for scripted shots: it skips the
 * ammo count, goes through base Gun.Fire, and uses the damage it is given. Both do nothing while
 * Reloading.
 */
using UnityEngine;

public class TorpedoLauncher : Gun
{
    public float Damage
    {
        // Read from the parent ship's stats on every shot, so stat changes apply to the next
        // torpedo.
        get { return this.gameObject.GetComponentInParent<GameShip>().UnitStats.TorpedoDamage; }
    }

    private bool _isAi;
    public bool canControl = true;
    GameUnit _owner;

    // Use this for initialization
    void Start()
    {
        reloadTime = 1f;
    }

    public override void Init()
    {
        _isAi = GetComponentInParent<GameShip>().isAi;
    }


    internal override void Update()
    {
        // With canControl off, the base Gun update is skipped entirely.
        if (!canControl)
        {
            return;
        }

        base.Update();
    }

    public override void Fire(bool isFakeShot, GameUnit owner)
    {
        Debug.Log("11111111");

        // With zero stored torpedoes the shot stops before any ammo, sound or save happens.
        if (Reloading || DataContainer.instance.playerData.shopItems.torpedo.Amount <= 0)
        {
            return;
        }
        loadingTime = 0f;

        DataContainer.instance.playerData.shopItems.torpedo.Amount -= 1;
        Debug.Log("!!!!!!!!!");

        GameManager.instance.torpedoSnd.Play();
        GuiManager.instance.torpedoAmount.text = DataContainer.instance.playerData.shopItems.torpedo.Amount.ToString();
        _owner = owner;
        GameObject torped = Instantiate(ResourcesData.Instance.torpedoFire);
        torped.transform.position = transform.position;
        torped.transform.rotation = transform.rotation;


        torped.GetComponent<Torpedo>().Init(Damage ,owner as GameShip);

        DataContainer.instance.SaveData.Save();
    }

    public void Fire(bool isFakeShot, GameUnit owner, bool ignoreAmmoAmount, float dmg)
    {

        if (Reloading)
        {
            return;
        }

        base.Fire(isFakeShot, owner);

        _owner = owner;

        GameObject torped = Instantiate(ResourcesData.Instance.torpedoFire);
        torped.transform.position = transform.position;
        torped.transform.rotation = transform.rotation;
        // No ammo is spent on this path, so tutorial and enemy shots never drain the player's
        // stock.
        torped.GetComponent<Torpedo>().Init(dmg, owner as GameShip);
    }
}
