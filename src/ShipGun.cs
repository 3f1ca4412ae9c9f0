using UnityEngine;

/// <summary>
/// A ship's machine gun: it turns toward its target and shows its fire effect at the muzzle.
/// </summary>
public class ShipGun : Gun
{
    public void SetTargetPosition(Vector3 point)
    {
        transform.LookAt(point);
    }

    public override void Fire(bool isFakeShot, GameUnit owner)
    {
        if (Reloading)
        {
            return;
        }

        base.Fire(isFakeShot, owner);
        Instantiate(FireEffect(), transform.position, transform.rotation);
    }
}
