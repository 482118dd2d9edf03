/*
 * Moves a pooled projectile from a start point to an end point along an arc over a fixed travel
 * time. Move activates the object, turns looping on for its particle systems and starts the flight
 * coroutine, which turns looping off again on arrival. The particle list is found on first use and
 * reused after that.
 */
using UnityEngine;

public class BulletPetard : MonoBehaviour {

	private ParticleSystem[] effectPetard;
	/// <summary>
	/// Offset added at the top of the arc. Only y is nonzero, and the y term is scaled by 1.2, so
	/// the bullet is 1.2 units above the straight line at mid-flight.
	/// </summary>
	private Vector3 bending = new Vector3(0 ,1 , 0);


	public void Move( Vector3 positionStart , Vector3 positionEnd)
	{
		gameObject.SetActive( true );
		EffectTurnOnOrOff(true);
		StartCoroutine( MoveToPosition(positionStart, positionEnd ));
	}

	private System.Collections.IEnumerator MoveToPosition(Vector3 positionStart , Vector3 positionEnd)
	{
		float timeStamp = Time.time ;
		// The loop ends once the travel time has passed, so the last position is set slightly
		// before t reaches 1 and the bullet can stop just short of positionEnd.
		while(Time.time < timeStamp + ConstanGame.TIME_TO_TRAVEL_PETARD )
		{
			Vector3 currentPos = Vector3.Lerp(positionStart, positionEnd, (Time.time - timeStamp)/ConstanGame.TIME_TO_TRAVEL_PETARD);
			// Sin(t*PI) is 0 at both ends and 1 at t = 0.5, so the bullet lifts most at half the
			// travel time.
			currentPos.x += bending.x * Mathf.Sin( Mathf.Clamp01( (Time.time - timeStamp) / ConstanGame.TIME_TO_TRAVEL_PETARD ) * Mathf.PI );
			currentPos.y += bending.y * Mathf.Sin( Mathf.Clamp01( (Time.time - timeStamp) / ConstanGame.TIME_TO_TRAVEL_PETARD ) * Mathf.PI ) * 1.2f;
			currentPos.z += bending.z * Mathf.Sin( Mathf.Clamp01( (Time.time - timeStamp) / ConstanGame.TIME_TO_TRAVEL_PETARD ) * Mathf.PI );
			
			transform.position = currentPos;

			yield return null;
		}
		EffectTurnOnOrOff( false );
	}

	public void EffectTurnOnOrOff(bool isOn )
	{
		if( effectPetard == null)
		{
			// Particle list is cached on first use; it holds the root's particle system and its children's.
			effectPetard = transform.GetComponentsInChildren<ParticleSystem>();
		}

		for (int i = 0; i < effectPetard.Length; i++) 
		{
			// With loop off, each system stops after its current cycle instead of restarting.
			effectPetard[i].loop = isOn;
		}
	}
}
