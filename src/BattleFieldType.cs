/// <summary>
/// Battlefield size: One to Four put one to four enemy ships against the player.
/// </summary>
public enum BattleFieldType
{
    One,
    Two,
    Three,
    Four
}
