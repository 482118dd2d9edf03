/*
 * Picks one random background at start and gives the fence its matching sprite.
 */
using UnityEngine;

public class Background : MonoBehaviour {
    public Sprite[] spriteBg;
    public Sprite[] spriteFence;
    public GameObject fence;
    void Start()
    {
        // spriteFence needs at least as many entries as spriteBg, since both use this index.
        int x = Random.Range(0, spriteBg.Length);
        gameObject.GetComponent<SpriteRenderer>().sprite = spriteBg[x];
        fence.GetComponent<SpriteRenderer>().sprite = spriteFence[x];
    }
}
