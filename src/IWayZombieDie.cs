using UnityEngine;

/// <summary>
/// How a zombie falls apart: Die for the whole body, Falling for one part.
/// </summary>
public interface IWayZombieDie
{
	void Die();
	void Falling(GameObject body);
}
