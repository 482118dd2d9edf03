/*
 * Hides its own GameObject 1.5 seconds after Start, using a coroutine that waits in scaled game
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisableTrail : MonoBehaviour
{

    private void Start()
    {
        StartCoroutine(Disable());
    }

    IEnumerator Disable()
    {
        yield return new WaitForSeconds(1.5f);
        gameObject.SetActive(false);
    }
}
