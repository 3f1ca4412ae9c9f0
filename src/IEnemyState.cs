/// <summary>
/// A bot state, ticked by StatePatternEnemy.
/// </summary>
public interface IEnemyState
{
    void UpdateState();

    void ToPatrolState();

    void ToChaseState(GameShip other);

    void ToAttackState(GameShip other);
}
