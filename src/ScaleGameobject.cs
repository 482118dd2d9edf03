/*
 * Sets the main camera's aspect ratio at Start, 16 / 9 ≈ 1.78 by default.
 */
using UnityEngine;

public class ScaleGameobject : MonoBehaviour
{
    public float weight=16, hight=9;
    void Start()
    {
        Camera.main.aspect = weight / hight;
    }
}
