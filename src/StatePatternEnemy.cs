/*
 * Enemy AI controller owning three state objects and the current-state reference that they switch
 * through public To… methods. Awake builds the states and a child NavMeshAgent used only for path
 * queries. Start creates the shared path and begins in patrol. Update runs the current state every
 * half second unless the ship is destroyed or passive. The curState string mirrors the active
 * state for inspection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class StatePatternEnemy : MonoBehaviour
{
    public bool wait;
    public bool passive;

    public GameShip thisShip;
    public ShipController shipController;

    [Header("Состояния")]
    public string curState;
    private ChaseState chaseState;
    private PatrolState patrolState;
    private AttackState attackState;
    private IEnemyState currentState;

    [Header("Навигация")]
    public NavMeshAgent navigator;
	public NavMeshPath nmp;
    public NavMeshAgent agent;
    public NavMeshPath path;
    public List<Transform> wayPoints;
    private GameObject navigatorObject;
    GameObject obstacleObject;

    [Header("Частота обновления состояний")]
    private float _updateTime = 0.5f;
    private float _timer;
    public bool debug;

    [Header("Настройки")]
    public float attackDistance = 200;
    public float stoppingDistance = 20;
    public Vector3 offset = new Vector3(0, 0.5f, 0);

    void Awake()
    {
        wayPoints = new List<Transform>();

        chaseState = new ChaseState(this);
        patrolState = new PatrolState(this);
        attackState = new AttackState(this);

        thisShip = GetComponent<GameShip>();
        shipController = GetComponent<ShipController>();

        CreateNavigator();

        // Starting the timer at the full period delays the first state tick by half a second.
        _timer = _updateTime;
    }

    // Use this for initialization
    void Start()
    {
        // The states read nmp on their first tick, which comes after Start because Update follows
        // it.
        nmp = new NavMeshPath();
        currentState = patrolState;
    }

    // Update is called once per frame
    void Update()
    {
        if (thisShip.IsDestroy)
        {
            return;
        }

        if (passive)
        {
            return;
        }

        _timer -= Time.deltaTime;

        if (_timer <= 0)
        {
            _timer = _updateTime;
            currentState.UpdateState();
        }

        // This pins the navigator child back to the ship's origin every frame, so path queries
        // start where the ship is.
        navigator.transform.localPosition = Vector3.zero;

        if (currentState == attackState)
        {
            curState = "attackState";
        }
        else if(currentState == chaseState)
        {
            curState = "chaseState";
        }
        else if (currentState == patrolState)
        {
            curState = "patrolState";
        }
    }

    public void ToPatrolState()
    {
        currentState = patrolState;
    }

    /// <summary>
    /// Clearing wait here means that a ship returning to patrol later moves immediately.
    /// </summary>
    public void ToChaseState(GameShip chaseTarget)
    {
        chaseState.SetChaseTarget(chaseTarget);
        currentState = chaseState;
        wait = false;
    }

    public void ToAttackState(GameShip attackTarget)
    {
        attackState.SetTarget(attackTarget);
        currentState = attackState;
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    /// <summary>
    /// The agent lives on a child object. Its avoidance priority is 0 and its speed is 1, and its
    /// path is computed into nmp by the states.
    /// </summary>
    void CreateNavigator()
    {
        navigatorObject = new GameObject("Navigator");
        navigatorObject.transform.parent = transform;
        navigatorObject.transform.localPosition = Vector3.zero;

        navigatorObject.AddComponent<NavMeshAgent>();
        navigatorObject.GetComponent<NavMeshAgent>().radius = 2;
        navigatorObject.GetComponent<NavMeshAgent>().speed = 1;
        navigatorObject.GetComponent<NavMeshAgent>().height = 1;
        navigatorObject.GetComponent<NavMeshAgent>().avoidancePriority = 0;

        navigator = navigatorObject.GetComponent<NavMeshAgent>();
    }
}
