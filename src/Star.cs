/*
 * Runs one pooled sun from the moment it appears until it is collected or fades away. SpawnSun
 * sets up either a Computer sun that drifts down under light gravity, or a flower sun that is
 * flung up and falls back. Once a sun falls fast enough, Update stops it and CountDownToDestroy
 * fades it out after 7 seconds. MoveOverStar collects it once: it adds 25 to the canvas, then
 * FixedUpdate flies it to the "Finish" object, where DisableSun fades it.
 */
using UnityEngine;
using System.Collections;

public class Star : MonoBehaviour {

    private readonly float TIME_DEACTIVE = 7f;
    private readonly Vector2 SCALE_TARGET = new Vector2(1.4f,1.4f);
    private Transform tranSun;
    private SpriteRenderer spriteSun;
    private Rigidbody2D rigidSun;
    private Vector3 posFinish;
    /// <summary>
    /// isCalled blocks a second collection of the same sun; isTouched switches FixedUpdate from
    /// idle spinning to flying home.
    /// </summary>
    private bool isTouched,isCalled;
    private CanvasController canvasController;
    private float rotateTarget;
    private ManagerMusic managerMusic;
    private AudioSource audioTouched;
    private TypeStar typeStar;
    private float maxVecYFall;

    private Ray ray;
    private RaycastHit hit;

    private IEnumerator disableSun;

	// Use this for initialization
    void Awake()
    {
        tranSun = gameObject.GetComponent<Transform>();
        spriteSun = gameObject.GetComponent<SpriteRenderer>();
        rigidSun = gameObject.GetComponent<Rigidbody2D>();
        posFinish = GameObject.FindGameObjectWithTag("Finish").transform.position;
        canvasController = GameObject.FindGameObjectWithTag("CanvasController").GetComponent<CanvasController>();
        managerMusic = new ManagerMusic();
        audioTouched = gameObject.GetComponent<AudioSource>();
    }

    public void SpawnSun(int orderLayer, TypeStar typeStar)
    {
        // Alpha is reset because both fade coroutines leave the pooled sun transparent.
        spriteSun.color = new Color(1,1,1,1);
        this.typeStar = typeStar;
        if (typeStar == TypeStar.Computer)
        {
            spriteSun.sortingLayerName = "Top";
            rigidSun.gravityScale = 0.1f;
            // Each Computer sun gets its own limit between -4 and -3, so they stop at different
            // heights.
            maxVecYFall = Random.Range(-3f, -4f);
        }
        else
        {
            spriteSun.sortingOrder = orderLayer;
            spriteSun.sortingLayerName = "Fruit";
            rigidSun.gravityScale = 1;
            // A random sideways push of up to 20 and an upward push of 80–120 send it up and out
            // before it falls.
            rigidSun.AddForce(new Vector2(Random.Range(-20f, 20f), Random.Range(80f, 120f)));
        }
        tranSun.rotation = Quaternion.Euler(0, 0, 0);
        tranSun.localScale = new Vector3(1.4f,1.4f,1.4f);
    }


    void Update()
    {
        if(typeStar == TypeStar.Computer)
        {
            if (rigidSun.velocity.y < maxVecYFall)
            {
                // Zeroing velocity and gravity makes this test false on later frames, so the
                // countdown starts only once.
                rigidSun.velocity = Vector2.zero;
                rigidSun.gravityScale = 0;
                StartCoroutine(CountDownToDestroy());
            }
        }
        else
        {
            if (rigidSun.velocity.y < -6)
            {
                rigidSun.velocity = Vector2.zero;
                rigidSun.gravityScale = 0;
                StartCoroutine(CountDownToDestroy());
            }
            else
            {
                // Once it falls, it moves to the "Top" layer so it draws above other sprites.
                if (rigidSun.velocity.y < 0) spriteSun.sortingLayerName = "Top";
                tranSun.localScale = Vector3.Lerp(tranSun.localScale, SCALE_TARGET, Time.deltaTime * 4f);
            }
        }
        
    }

    void FixedUpdate()
    {
        if (isTouched)
        {
            // The spin continues in 0.7° steps until the angle reaches the target chosen in
            // MoveOverStar.
            if (transform.eulerAngles.z < rotateTarget) tranSun.Rotate(0, 0, 0.7f);
            rigidSun.velocity = Vector2.zero;
            rigidSun.gravityScale = 0;
            // Each step covers a share of the remaining distance. With the common 0.02 s physics
            // step, that share is 8%, so the approach slows as it nears.
            tranSun.position = Vector3.Lerp(tranSun.position, posFinish, Time.deltaTime * 4f);
            tranSun.localScale = Vector3.Lerp(tranSun.localScale, new Vector3(1,1,1), Time.deltaTime * 4f);
            // The null check keeps DisableSun from being started again on every step while the sun
            // sits within 0.1 of the target.
            if (Vector3.Distance(tranSun.position, posFinish) < 0.1f && disableSun == null)
            {
                disableSun = DisableSun();
                StartCoroutine(disableSun);
            }
        }
        else
        {
            tranSun.Rotate(0, 0, 0.7f);
        }
    }

    IEnumerator DisableSun()
    {
        float anpha = spriteSun.color.a;
        yield return new WaitForSeconds(0.05f);
        // Alpha drops 0.1 every 0.08 s, taking about ten steps from fully opaque.
        while (anpha > 0)
        {
            anpha -= 0.1f;
            spriteSun.color = new Color(1, 1, 1, anpha);
            yield return new WaitForSeconds(0.08f);
        }
        isCalled = false;
        isTouched = false;
        // Clearing the handle lets the next use of this pooled sun start DisableSun again.
        disableSun = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the first of 18, 90, 162, 234 and 306 above the current angle. For example, 100
    /// gives 162. Exact stops and angles under 18 or over 306 give 18. For 320 the result is 18,
    /// which is below the angle, so no extra turn happens.
    /// </summary>
    float GetRotateTarget(float rotateCurrent)
    {
        if (rotateCurrent > 18 && rotateCurrent < 90) return 90;
        if (rotateCurrent > 90 && rotateCurrent < 162) return 162;
        if (rotateCurrent > 162 && rotateCurrent < 234) return 234;
        if (rotateCurrent > 234 && rotateCurrent < 306) return 306;
        return 18;
    }

    IEnumerator CountDownToDestroy()
    {
        yield return new WaitForSeconds(TIME_DEACTIVE);
        float fade = 1;
        // Alpha drops 0.05 every 0.1 s, about two seconds of fading after the 7-second wait.
        while (fade > 0)
        {
            fade -= 0.05f;
            spriteSun.color = new Color(1, 1, 1, fade);
            yield return new WaitForSeconds(0.1f);
        }
        tranSun.position = posFinish;
        isCalled = false;
        isTouched = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the first call has any effect; later calls wait for the flags to be cleared when the
    /// sun is disabled.
    /// </summary>
    public void MoveOverStar()
    {
        if (!isCalled)
        {
            isCalled = true;
            if (managerMusic.GetSound()) audioTouched.Play();
            // Sorting order 30 keeps the collected sun drawn above the others.
            spriteSun.sortingOrder = 30;
            spriteSun.sortingLayerName = "Top";
            rotateTarget = GetRotateTarget(transform.eulerAngles.z);
            isTouched = true;
            canvasController.AddSunflower(25);
        }
    }
}
