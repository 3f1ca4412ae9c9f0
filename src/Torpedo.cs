/*
 * Projectile that moves forward 25 units per second and has its collider enabled 1.5 seconds after
 * Init. On any trigger contact it damages a ship of another team, then always explodes.
 */
using UnityEngine;


public class Torpedo : MonoBehaviour
{
    public Collider col;
    public GameObject expPref;
    float _damage;
    GameShip _owner;

    // Use this for initialization
    void Start()
    {
        col.isTrigger = true;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * 25f);
    }


    public void Init(float damage, GameShip owner)
    {
        _damage = damage;
        _owner = owner;
        Invoke("EnableCollider", 1.5f);
    }

    void EnableCollider()
    {
        col.enabled = true;
    }


    private void OnTriggerEnter(Collider collision)
    {
        GameShip ship = collision.transform.GetComponentInParent<GameShip>();

        if (ship != null && ship.team != _owner.team)
        {
            ship.TakeDamage(_damage);
        }

        Explosion();
    }


    void Explosion()
    {
        // Destroy takes effect at the end of the frame, so the position read next is still valid.
        Destroy(this.gameObject);
        Instantiate(expPref, transform.position, Quaternion.identity);
        GameManager.instance.exlosionSnd.Play();
    }



}
