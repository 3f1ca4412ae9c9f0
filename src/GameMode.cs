/// <summary>
/// Lists the four game modes: tutorial, missions, battlefield and multiplayer.
/// </summary>
public enum GameMode
{
    Tutorial,
    Missions,
    Battlefield,
    Multiplayer
}
