using UnityEngine;

/// <summary>
/// Moves the ship: the player's drag or a bot's GasInput and SteerInput (-1..1) set the speed and
/// the turn, and the Rigidbody carries the ship forward.
/// </summary>
public class ShipController : MonoBehaviour
{
    public bool controlledByInput = true;
    public float GasInput;
    public float SteerInput;
    /// <summary>
    /// Degrees per second at full steer.
    /// </summary>
    public float turnSpeed = 30;
    /// <summary>
    /// Speed gained or lost per second.
    /// </summary>
    public float acceleration = 6;

    private GameShip _ship;
    private Rigidbody _body;
    private UIDragController _drag;

    public float Speed { get; private set; }

    void Awake()
    {
        _ship = GetComponent<GameShip>();
        _body = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (_ship.IsDestroy || !_ship.canControl)
        {
            Speed = 0;
            _body.velocity = Vector3.zero;
            return;
        }

        if (controlledByInput)
        {
            if (_drag == null)
            {
                _drag = FindObjectOfType<UIDragController>();
            }
            // The drag controller gives a negative value for a drag up or right.
            if (_drag != null)
            {
                GasInput = -_drag.verticalInput;
                SteerInput = -_drag.horizontal;
            }
        }

        Speed = Mathf.MoveTowards(Speed, GasInput * _ship.maxMovementSpeed, acceleration * Time.deltaTime);
        transform.rotation = transform.rotation * Quaternion.Euler(0, SteerInput * turnSpeed * Time.deltaTime, 0);
        _body.velocity = transform.forward * Speed;
    }
}
