/// <summary>
/// Anything that takes damage: zombies and shields.
/// </summary>
public interface IlifeZombie
{
	void SetLife(int lifeDie);
}
