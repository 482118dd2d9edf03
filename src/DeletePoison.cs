/*
 * Destroys its own object five seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class DeletePoison : MonoBehaviour 
{

	void Start () {
		StartCoroutine(Delete());
	
	}
	private IEnumerator Delete()
	{
		yield return new WaitForSeconds(5);
		Destroy( gameObject );
	}
}
