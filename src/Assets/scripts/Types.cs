/// <summary>
/// Enumerations shared across scripts: bonus kinds and the two player tags.
/// </summary>
public enum BonusType
{
	Ritual,
	Bonus
}

public enum PlayerTag
{
	Player1,
	Player2
}
