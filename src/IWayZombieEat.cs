using UnityEngine;

/// <summary>
/// How a zombie eats the helper it meets.
/// </summary>
public interface IWayZombieEat
{
	void Eat(GameObject helper);
}
