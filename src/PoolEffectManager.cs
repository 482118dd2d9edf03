/*
 * Pools effect objects keyed by TypeEffect, in the same way ManagerBullet pools projectiles.
 * GetEffect reuses the first inactive effect of a type, or instantiates one under _Dynamic from
 * the prefab at the matching index. An effect returns to the pool when it is deactivated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoolEffectManager : MonoBehaviour {

	IDictionary<TypeEffect, List<GameObject>> effects;
	public TypeEffect[] typeEffects;
	public GameObject[] preEffect;
	public Transform _Dynamic;

	// Use this for initialization
	void Start () {
		// Created in Start, so GetEffect must not run earlier.
		effects = new Dictionary<TypeEffect, List<GameObject>>();
	}

	public GameObject GetEffect(TypeEffect typeEffect) {
		List<GameObject> group;
		if(!effects.TryGetValue(typeEffect, out group)) {
			group = new List<GameObject>();
			effects.Add (typeEffect, group);
		}else {
			group = effects [typeEffect];
		}
		GameObject objectNeed = null;
		for(int i = 0; i < group.Count; i++) {   // if found effect not active
			// An effect whose own flag is on but whose parent is inactive also counts as free
			// here; that is why RocketChild switches its trail off explicitly.
			if(!group [i].activeInHierarchy) {
				objectNeed = group [i];
				break;
			}
		}
		if(objectNeed == null) {
			objectNeed = Instantiate (preEffect [FindIndexTypeHelp (typeEffect)]);
			objectNeed.transform.parent = _Dynamic;
			group.Add (objectNeed);
		}
		return objectNeed;
	}

	int FindIndexTypeHelp(TypeEffect effect) {
		for(int i = 0; i < typeEffects.Length; i++) {
			if (typeEffects [i] == effect) {
				return i;
			}
		}
		// Unlisted types fall back to the first prefab.
		return 0;
	}
}
