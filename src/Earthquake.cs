/*
 * Shakes this object's local position at random for two seconds, then holds it still for four,
 * repeating forever. A coroutine flips the phase and Update applies it each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Earthquake : MonoBehaviour {

    private bool isEarthquake;

    public float shakeAmount = 4;//Magnitude of ground shaking

    private float time;
    public Transform tranShadow;
    private Transform tranBtnPlay;

    private Vector2 posStart;

    private readonly float TIME_EARTHQUAKE = 2f;

    private readonly float TIME_NOT_EARTHQUAKE = 4f;

    void Start () 
    {

        tranBtnPlay = gameObject.transform;

        posStart = tranBtnPlay.localPosition;

        StartCoroutine(Shake());
	}

    /// <summary>
    /// Each call flips isEarthquake, waits for the new phase's length, then starts a fresh copy of
    /// itself; isEarthquake begins false, so the first phase shakes.
    /// </summary>
    IEnumerator Shake()
    {
        if(isEarthquake)
        {
            time = TIME_NOT_EARTHQUAKE;
            isEarthquake = false;
        }
        else
        {
            time = TIME_EARTHQUAKE;
            isEarthquake = true;
        }
      
        yield return new WaitForSeconds(time);
        StartCoroutine(Shake());
    }

    void Update()
    {

        if (isEarthquake)
        {
            // The shadow takes the position from the previous frame's shake, before the new offset
            // is applied.
            tranShadow.position = tranBtnPlay.position;
            tranBtnPlay.localPosition = Random.insideUnitSphere * shakeAmount;
            
        }
        else
        {
            tranBtnPlay.localPosition = posStart;
        }
    }
  
}
