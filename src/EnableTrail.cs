/*
 * Activates the assigned effect object when TurnOnEffect is called; effect must be assigned first.
 */
using UnityEngine;

public class EnableTrail : MonoBehaviour
{
    public GameObject effect;
    public void TurnOnEffect()
    {
        effect.SetActive(true);
    }
}
