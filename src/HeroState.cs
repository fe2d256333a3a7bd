/// <summary>
/// A hero's life state as the hero door reads it (DBHero.state).
/// </summary>
public enum HeroState
{
	normal = DBHero.Living,
	died = DBHero.Dead
}
