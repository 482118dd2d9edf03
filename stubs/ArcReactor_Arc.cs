// Stand-in of the lightning-arc renderer asset: keeps the arc's end points and sorting order, draws nothing.
using UnityEngine;

public class ArcReactor_Arc : MonoBehaviour
{
    public Transform[] shapeTransforms;
    public int sortingOrder;
}
