/*
 * Makes one clickable gift whose behaviour depends on its tag. On start it picks a random texture
 * from each of seven Resources pools and applies the one matching its tag. A click then adds a
 * point through the GameManager and plays a sound. Depending on the tag, it may also spawn effects
 * or a replacement prefab, explode, or play a squash animation before removal.
 * GameManager.isGameActive decides whether clicks score and which sound call is used, and it also
 * gates collision sounds.
 */
using UnityEngine;
using EZCameraShake;


public class Block : MonoBehaviour
{
    Rigidbody blockRb;
    GameManager gameManager;
    Renderer giftRenderer;

    /// <summary>
    /// Each tag has a pair of fields: every texture loaded from its pool folder, and the one picked
    /// at random. The picked texture is also given to any prefab spawned on click, so the
    /// replacement matches this block.
    /// </summary>
    Object[] ballTextures;
    Texture ballTexture;

    Object[] balloonTextures;
    Texture balloonTexture;

    Object[] bombTextures;
    Texture bombTexture;

    Object[] punchTextures;
    Texture punchTexture;

    Object[] bounceTextures;
    Texture bounceTexture;

    Object[] shrinkTextures;
    Texture shrinkTexture;

    Object[] plainTextures;
    Texture plainTexture;

    /// <summary>
    /// Set to 1 in Start; each scoring click adds this to the manager's score.
    /// </summary>
    int pointValue;

    /// <summary>
    /// Used by Explode: rigidbodies within blastRadius receive blastForce through
    /// AddExplosionForce, which weakens the push with distance from the centre.
    /// </summary>
    public float blastRadius = 6f;
    public float blastForce = 5000f;
    public GameObject explosionEffect;
    public GameObject magicExplosionEffect;
    public GameObject poofEffect;
    public GameObject openedGift;
    public GameObject balloonGift;
    public GameObject punchGift;

    /// <summary>
    /// soundEnabled turns true 0.5 s after Start, so collisions in the first half second play no
    /// impact sound. actionDone makes a Shrink block act only on its first click.
    /// </summary>
    bool soundEnabled;
    bool actionDone;

    void Start()
    {
        giftRenderer = GetComponent<Renderer>();

        blockRb = GetComponent<Rigidbody>();

        // Needs an object named exactly "Game Manager" that has a GameManager component; otherwise
        // GetComponent is called on null and Start throws.
        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();

        // A texture is drawn from every pool whatever the tag, so each pool folder must hold at
        // least one texture. For an empty pool, Random.Range(0, 0) returns 0 and indexing the
        // empty array throws.
        ballTextures = Resources.LoadAll("Textures/ballPool", typeof(Texture));
        ballTexture = (Texture)ballTextures[UnityEngine.Random.Range(0, ballTextures.Length)];
        if (gameObject.CompareTag("Openable"))
        {
            // Reading .material gives this renderer its own material instance, so setting
            // "_Diffuse" here leaves other gifts' textures unchanged.
            giftRenderer.material.SetTexture("_Diffuse", ballTexture);
        }

        balloonTextures = Resources.LoadAll("Textures/balloonPool", typeof(Texture));
        balloonTexture = (Texture)balloonTextures[UnityEngine.Random.Range(0, balloonTextures.Length)];
        if (gameObject.CompareTag("Balloon"))
        {
            giftRenderer.material.SetTexture("_Diffuse", balloonTexture);
        }

        bombTextures = Resources.LoadAll("Textures/bombPool", typeof(Texture));
        bombTexture = (Texture)bombTextures[UnityEngine.Random.Range(0, bombTextures.Length)];
        if (gameObject.CompareTag("Bomb"))
        {
            giftRenderer.material.SetTexture("_Diffuse", bombTexture);
        }

        punchTextures = Resources.LoadAll("Textures/punchPool", typeof(Texture));
        punchTexture = (Texture)punchTextures[UnityEngine.Random.Range(0, punchTextures.Length)];
        if (gameObject.CompareTag("Punch"))
        {
            giftRenderer.material.SetTexture("_Diffuse", punchTexture);
        }

        bounceTextures = Resources.LoadAll("Textures/bouncePool", typeof(Texture));
        bounceTexture = (Texture)bounceTextures[UnityEngine.Random.Range(0, bounceTextures.Length)];
        if (gameObject.CompareTag("Bounce"))
        {
            giftRenderer.material.SetTexture("_Diffuse", bounceTexture);
        }

        shrinkTextures = Resources.LoadAll("Textures/shrinkPool", typeof(Texture));
        shrinkTexture = (Texture)shrinkTextures[UnityEngine.Random.Range(0, shrinkTextures.Length)];
        if (gameObject.CompareTag("Shrink"))
        {
            giftRenderer.material.SetTexture("_Diffuse", shrinkTexture);
        }

        plainTextures = Resources.LoadAll("Textures/plainPool", typeof(Texture));
        plainTexture = (Texture)plainTextures[UnityEngine.Random.Range(0, plainTextures.Length)];
        if (gameObject.CompareTag("Block"))
        {
            giftRenderer.material.SetTexture("_Diffuse", plainTexture);
        }

        pointValue = 1;

        Invoke("EnableSound", 0.5f);
    }

    void EnableSound()
    {
        soundEnabled = true;
    }

    void OnMouseDown()
    {   
        // Clicks that land on a UI element are ignored, so pressing an on-screen button does not
        // also pop a gift behind it.
        if(UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        
        // In every branch that scores, the point is added only while the game is active. Outside
        // play the sound still plays, through the overload that takes a bool.
        switch (gameObject.tag)
        {
            
            case "Block":
                {
                    Instantiate(poofEffect, transform.position, transform.rotation);
                    
                    if (gameManager.isGameActive)
                    {
                        gameManager.UpdateScore(pointValue);
                        Belrora.Audio.Play("Audio/pop", 1f, 1f);
                    }
                    else
                    {
                        Belrora.Audio.Play("Audio/pop", true, 1f);
                    }
                    Destroy(gameObject);
                    break;
                }

            case "Balloon":
                {
                    Instantiate(poofEffect, transform.position, transform.rotation);

                    // The spawned balloon is parented to the object tagged "Level", so LoadLevel's
                    // Destroy of that object removes it too. It also carries this block's balloon
                    // texture.
                    GameObject balloonInstance = Instantiate(balloonGift, transform.position, transform.rotation);
                    balloonInstance.transform.parent = GameObject.FindWithTag("Level").transform;
                    Renderer balloonInstanceRenderer = balloonInstance.GetComponentInChildren<Renderer>();
                    balloonInstanceRenderer.material.SetTexture("_Diffuse", balloonTexture);

                    if (gameManager.isGameActive)
                    {
                        gameManager.UpdateScore(pointValue);
                        Belrora.Audio.Play("Audio/balloon", 1f, 1f);
                    }
                    else
                    {
                        Belrora.Audio.Play("Audio/balloon", true, 1f);
                    }
                    Destroy(gameObject);
                    break;
                }
                
            // Unlike the other tags, Bomb plays its sound whether or not the game is active.
            // Explode then destroys the block, so no poof is spawned here.
            case "Bomb":
                {
                    if (gameManager.isGameActive)
                    {
                        gameManager.UpdateScore(pointValue);
                    }
                    Belrora.Audio.Play("Audio/christmasExplosion", 1f, 1f);
                    Explode();

                    break;
                }
            
            case "Punch":
                {
                    Instantiate(poofEffect, transform.position, transform.rotation);

                    GameObject punchInstance = Instantiate(punchGift, transform.position, transform.rotation);
                    punchInstance.transform.parent = GameObject.FindWithTag("Level").transform;
                    Renderer punchInstanceRenderer = punchInstance.GetComponentInChildren<Renderer>();
                    punchInstanceRenderer.material.SetTexture("_Diffuse", punchTexture);

                    if (gameManager.isGameActive)
                    {
                        gameManager.UpdateScore(pointValue);
                        Belrora.Audio.Play("Audio/punch", 1f, 1f);
                    }
                    else
                    {
                        Belrora.Audio.Play("Audio/punch", true, 1f);
                    }
                    Destroy(gameObject);
                    break;
                }
            
            case "Openable":
                {
                    Instantiate(poofEffect, transform.position, transform.rotation);

                    GameObject openedGiftInstance = Instantiate(openedGift, transform.position, transform.rotation);
                    openedGiftInstance.transform.parent = GameObject.FindWithTag("Level").transform;
                    // Requires the opened-gift prefab to hold at least two renderers; the first
                    // two found both get the ball texture.
                    Renderer[] openedGiftRenderer = openedGiftInstance.GetComponentsInChildren<Renderer>();
                    openedGiftRenderer[0].material.SetTexture("_Diffuse", ballTexture);
                    openedGiftRenderer[1].material.SetTexture("_Diffuse", ballTexture);

                    if (gameManager.isGameActive)
                    {
                        gameManager.UpdateScore(pointValue);
                        Belrora.Audio.Play("Audio/pop", 1f, 1f);
                    }
                    else
                    {
                        Belrora.Audio.Play("Audio/pop", true, 1f);
                    }
                    Destroy(gameObject);
                    break;
                }
            case "Bounce":
                {
                    if (gameManager.isGameActive)
                    {
                        gameManager.UpdateScore(pointValue);
                        Belrora.Audio.Play("Audio/spring", 1f, 1f);
                    }
                    else
                    {
                        Belrora.Audio.Play("Audio/spring", true, 1f);
                    }
                    

                    // The stretch is set to run 0.8 s, but the object is destroyed at 0.7 s.
                    iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.8f, 1.6f, 0.8f), "time", 0.8f, "easetype", "EaseInOutBack", "islocal", true));
                    // Poof is invoked at 0.69 s, just before the 0.70 s Destroy, because pending
                    // Invokes on a destroyed object never run.
                    Invoke("Poof", 0.69f);
                    Destroy(gameObject, 0.70f);
                    
                    break;
                }
            
            case "Shrink":
                {
                    // The first click schedules a sequence. The block squashes to 0.7 height over
                    // 0.5 s, Shrink squashes it to 0.3 at 1 s, the poof comes at 1.99 s, and the
                    // block is destroyed at 2 s.
                    if(!actionDone)
                    {
                        if (gameManager.isGameActive)
                        {
                            gameManager.UpdateScore(pointValue);
                            Belrora.Audio.Play("Audio/pop", 1f, 1f);
                        }
                        else
                        {
                            Belrora.Audio.Play("Audio/pop", true, 1f);
                        }
                        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 0.7f, 1f), "time", 0.5f, "easetype", "EaseOutBack", "islocal", true));
                        Invoke("Shrink", 1);
                        Invoke("Poof", 1.99f);
                        Destroy(gameObject, 2f);
                        
                    }
                    // Set outside the if, so any later click during the 2 s sequence neither
                    // scores nor restarts the timers.
                    actionDone = true;
                    break;
                }
            // Any other tag ignores the click.
            default:
                {
                    break;
                }
        }
        
    }

    /// <summary>
    /// Second stage of the Shrink sequence, invoked 1 s after the click.
    /// </summary>
    void Shrink()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 0.3f, 1f), "time", 0.5f, "easetype", "EaseOutBack", "islocal", true));
    }

    /// <summary>
    /// Every collider within blastRadius is checked, and only a Rigidbody on the collider's own
    /// GameObject is pushed. A body with several colliders in range is pushed once per collider.
    /// The block's own collider lies inside the sphere, but the block is destroyed at the end of
    /// this call.
    /// </summary>
    void Explode()
    {
        Instantiate(explosionEffect, transform.position, transform.rotation);
        Instantiate(magicExplosionEffect, transform.position, transform.rotation);
        CameraShaker.Instance.ShakeOnce(4f, 4f, .1f, 1f);
        Collider[] colliders = Physics.OverlapSphere(transform.position, blastRadius);

        foreach (Collider nearbyObject in colliders)
        {
            Rigidbody rb = nearbyObject.GetComponent<Rigidbody>();
            if (rb != null)
            { 
                rb.AddExplosionForce(blastForce, transform.position, blastRadius);
                
            }
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Spawns the poof and plays the open sound. Bounce and Shrink schedule it just before their
    /// delayed Destroy, so the effect appears where the block was.
    /// </summary>
    void Poof()
    {
        GameObject poof = Instantiate(poofEffect, transform.position, transform.rotation);
        poof.transform.parent = null;
        Belrora.Audio.Play("Audio/open1", true, .5f);
    }

    /// <summary>
    /// The impact sound needs three things: the 0.5 s start delay must have passed, the block's
    /// speed must be above 1 unit per second, and the game must be active.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (soundEnabled)
        {
            if ((blockRb.velocity.magnitude > 1) && gameManager.isGameActive)
            {
                Belrora.Audio.Play("Audio/impact, Audio/impact2", true, 1f);
                
            }
        }
    }

}
