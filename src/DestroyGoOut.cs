/*
 * Deactivates any object tagged Bullet that enters this trigger and leaves other objects
 * untouched.
 */
using UnityEngine;

public class DestroyGoOut : MonoBehaviour {

   void OnTriggerEnter2D(Collider2D coll)
    {
        string tag = coll.gameObject.tag;
        if(tag == "Bullet")
        {
            coll.gameObject.SetActive(false);
        }
    }
}
