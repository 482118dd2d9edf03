/*
 * Pans this object 5.1 units along x at 3 units per second and then shows pnChooseFruit. GoBack,
 * which a caller must start as a coroutine, eases the object back to the start and starts the
 * panel's CountDown once on the way.
 */
using UnityEngine;
using System.Collections;

public class SeeZombie : MonoBehaviour {
    Vector3 startPosition;
    Vector3 targetPosition;
    Vector3 currentPosition;

    Transform tranCamera;

    public GameObject pnChooseFruit;
    // Use this for initialization
    void Start()
    {
        tranCamera = gameObject.transform;

        startPosition = gameObject.transform.position;

        targetPosition = new Vector3(startPosition.x + 5.1f, startPosition.y, startPosition.z);

        StartCoroutine(See());
    }

    IEnumerator See()
    {
        // MoveTowards lands exactly on the target, so this exact comparison ends the loop.
        while (tranCamera.position != targetPosition)
        {
            tranCamera.position = Vector3.MoveTowards(tranCamera.position, targetPosition, 3f * Time.deltaTime);
            yield return 0;
        }

        pnChooseFruit.SetActive(true);
    }

    public IEnumerator GoBack()
    {
        bool isCalled = false;
        targetPosition = startPosition;
        while (Vector3.Distance(tranCamera.position, targetPosition) > 0.05f)
        {
            // CountDown starts once, within 0.2 units of the start. The loop keeps going until
            // within 0.05, because Lerp by a per-frame fraction only ever approaches the target.
            if (!isCalled && Vector3.Distance(tranCamera.position, targetPosition) < 0.2f)
            {
                isCalled = true;
                StartCoroutine(pnChooseFruit.GetComponent<PnChooseFruit>().CountDown());
            }
            tranCamera.position = Vector3.Lerp(tranCamera.position, targetPosition, Time.deltaTime * 2);
            yield return 0;
        }
    }
}
