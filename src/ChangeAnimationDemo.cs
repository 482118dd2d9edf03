/*
 * Loops forever, switching the Animator's isRest flag between false and true and holding each
 * state for timeIdle or timeRest seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeAnimationDemo : MonoBehaviour
{
    private Animator animGo;
    public int timeIdle;
    public int timeRest;
	void Start () {
        animGo = gameObject.GetComponent<Animator>();

        StartCoroutine(ChangeState());
	}

    IEnumerator ChangeState()
    {
        // State 0 means the next phase is idle, so the first phase always sets isRest false.
        int  state = 0;
        while(true)
        {
            int time = 0;
            if (state == 0)
            {
                state = 1;
                time = timeIdle;
                animGo.SetBool("isRest", false);
            }
            else
            {
                state = 0;
                time = timeRest;
                animGo.SetBool("isRest", true);
            }
            yield return new WaitForSeconds(time);
        }
    }
}
