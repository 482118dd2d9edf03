/*
 * Fills a progress bar over three seconds while scene index 3 loads in the background, then lets
 * that scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
    private static readonly float TIME_LOADING = 3f; 
    public Image loading;
    public Text txtPercent;
    void Start()
    {
        StartCoroutine(LoadSynSence(3, TIME_LOADING));
        
    }

    IEnumerator LoadSynSence(int sence, float timeLoad)
    {

        yield return new WaitForSeconds(0.2f);
        AsyncOperation async = Application.LoadLevelAsync(sence);
        // Holding activation stops the new scene from replacing this one before the bar is full.
        async.allowSceneActivation = false;
        float timeStart = Time.time;
        float timeCurrent = 0;
        while (timeCurrent < timeLoad)
        {
            timeCurrent = Time.time - timeStart;
            // Progress comes from elapsed time, not from the load itself; for example, 1.5 s of 3
            // s shows 50 %.
            float precent = timeCurrent / timeLoad;
            
            loading.fillAmount = precent; 
            txtPercent.text = ((int)(precent*100)) + " %";
            yield return new WaitForSeconds(0.01f);
        }
        async.allowSceneActivation = true;
    }
        
        
}
