/*
 * A pool of projectile objects keyed by TypeHelp. GetBullet returns the first inactive object of
 * the requested type, or instantiates a new one under parentPrefabs from the matching prefab.
 * Callers activate what they receive and return it simply by deactivating it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerBullet : MonoBehaviour {

	IDictionary<TypeHelp, List<GameObject>> bullets;
	/// <summary>
	/// typeHelp and preBullet are parallel arrays: entry i of typeHelp selects the prefab at entry
	/// i of preBullet.
	/// </summary>
	public TypeHelp[] typeHelp;
	public GameObject[] preBullet;
	public Transform parentPrefabs;
	// Use this for initialization
	void Start () {
		bullets = new Dictionary<TypeHelp, List<GameObject>>();
	}

	public GameObject GetBullet(TypeHelp typeHelp) {
		List<GameObject> group;
		// The dictionary is created in Start, so GetBullet must not be called before it.
		if(!bullets.TryGetValue(typeHelp, out group)) {
			group = new List<GameObject>();
			bullets.Add (typeHelp, group);
		}else {
			group = bullets [typeHelp];
		}
		GameObject objectNeed = null;
		for(int i = 0; i < group.Count; i++) {   // if found Bullet not active
			// activeInHierarchy also treats an object as free when its parent is inactive.
			if(!group [i].activeInHierarchy) {
				objectNeed = group [i];
				break;
			}
		}
		if(objectNeed == null) {
			objectNeed = Instantiate (preBullet [FindIndexTypeHelp (typeHelp)]);
			objectNeed.transform.parent = parentPrefabs;
			group.Add (objectNeed);
		}
		return objectNeed;
	}

	int FindIndexTypeHelp(TypeHelp help) {
		for(int i = 0; i < typeHelp.Length; i++) {
			if (typeHelp [i] == help) {
				return i;
			}
		}
		// An unlisted type falls back to index 0, so it gets the first prefab.
		return 0;
	}
}
