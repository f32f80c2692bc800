/*
 * Reads a swipe while idle, slides the player along its dominant axis to the cell before the first
 * ground-layer collider that way, and paints each cube it passes over with the player's material.
 * While sliding it collects touched diamonds and asks LevelManager after every step whether the
 * level is done. isMoving gates input: true while sliding or while the menu shows, false when a
 * move ends or a level starts.
 */
using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [Header(" Managers ")]
    public LevelManager levelManager;

    //variables
    [Header(" Movement Control ")] [HideInInspector]
    public bool isMoving = true;
    [Header(" Player Control ")] public float moveSpeed;
    private Vector2 pressedPos, releasedPos;
    public float swipeDetectionThreshold;
    public LayerMask ground, diamondMask;

    [Header(" Player Renderer ")] public MeshRenderer playerMeshRenderer;
    public Color[] playerColors;
    private Material playerMaterial;
    private Animator animator;
    private string animToPlay;

    //effects
    [Header(" Effects ")] public ParticleSystem paintParticles;
    public ParticleSystem diamondParticles;

    void Start()
    {
        // The inspector value is a divisor of screen width: 10 on a 1080-pixel screen gives a
        // 108-pixel swipe.
        swipeDetectionThreshold = Screen.width / swipeDetectionThreshold;
        playerMaterial = playerMeshRenderer.material;
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (!isMoving)
        {
            if (Input.GetMouseButtonDown(0))
            {
                pressedPos = GetCorrectedMousePosition();
            }
            else if (Input.GetMouseButton(0))
            {
                // The move fires during the drag as soon as the distance passes the threshold,
                // without waiting for release.
                releasedPos = GetCorrectedMousePosition();

                // The larger of the horizontal and vertical drag picks the axis; screen up maps to
                // world forward.
                if (Mathf.Abs(releasedPos.x - pressedPos.x) > Mathf.Abs(releasedPos.y - pressedPos.y))
                {
                    if (Mathf.Abs(releasedPos.x - pressedPos.x) > swipeDetectionThreshold)
                    {
                        isMoving = true;
                        
                        if (releasedPos.x > pressedPos.x)
                        {
                            FindTargetPos(Vector3.right);
                            animToPlay = "Right";
                        }
                        else
                        {
                            FindTargetPos(Vector3.left);
                            animToPlay = "Left";
                        }
                    }
                }
                else
                {
                    if (Mathf.Abs(releasedPos.y - pressedPos.y) > swipeDetectionThreshold)
                    {
                        isMoving = true;

                        if (releasedPos.y > pressedPos.y)
                        {
                            FindTargetPos(Vector3.forward);
                            animToPlay = "Front";
                        }
                        else
                        {
                            FindTargetPos(Vector3.back);
                            animToPlay = "Back";
                        }
                    }
                }
            }
        }
    }

    void FindTargetPos(Vector3 dir)
    {
        // A finger still held after the move must drag past the threshold again from this point.
        pressedPos = GetCorrectedMousePosition();
        RaycastHit hit;
        Physics.Raycast(transform.position, dir, out hit, Mathf.Infinity, ground);
        if (hit.collider != null)
        {
            paintParticles.Play();
            // Stops one cell short of the hit: a hit cube at x 4 while moving right gives target x
            // 3.
            StartCoroutine(GoToTargetPosCoroutine(hit.collider.transform.position - dir));
        }
        else
        {
            // Nothing to stop at that way: no move, and swipes are read again.
            isMoving = false;
        }
    }

    IEnumerator GoToTargetPosCoroutine(Vector3 targetPos)
    {
        Vibrator vibrator = new Vibrator();
        while (transform.position != targetPos)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, moveSpeed * Time.deltaTime);
            RaycastHit hit;

            // Only the first diamond found is taken per step; others are picked up on later steps.
            Collider[] diamondColliders = Physics.OverlapSphere(transform.position, 0.5f, diamondMask);
            if (diamondColliders.Length != 0)
            {
                CollectDiamond(diamondColliders[0]);
            }

            // No layer mask, so whatever collider lies below gets the player's material.
            Physics.Raycast(transform.position, Vector3.down, out hit, Mathf.Infinity);
            if (hit.collider != null)
            {
                hit.collider.GetComponent<MeshRenderer>().material = playerMeshRenderer.material;
                //check level completed
                if (levelManager.CheckIfLevelCompleted())
                {
                    transform.position = hit.collider.transform.position + Vector3.up;
                    paintParticles.Stop();
                    // Also stops this coroutine, so the closing lines never run and isMoving stays
                    // true until SetGame clears it.
                    StopAllCoroutines();
                    vibrator.vibrate(100); 
                    SoundManger.Instance.PlaySound("Success");
                }
            }
            yield return new WaitForSeconds(Time.deltaTime / 2);
        }

        // Reached once MoveTowards lands exactly on the target, which it does when the remaining
        // distance fits in one step.
        paintParticles.Stop();
        animator.Play(animToPlay);
        isMoving = false;
        vibrator.vibrate(10);
    }

    public void SetRandomPlayerColor()
    {
        // Uses playerMaterial from Start, so Start must have run first.
        playerMaterial.color = playerColors[Random.Range(0, playerColors.Length)];

        ParticleSystem.ColorOverLifetimeModule newModule = paintParticles.colorOverLifetime;
        // Paint particles get random colours between the player colour and white.
        newModule.color = new ParticleSystem.MinMaxGradient(playerMaterial.color, Color.white);
    }

    public void CollectDiamond(Collider diamondCollider)
    {
        diamondParticles.transform.position = diamondCollider.transform.position;
        diamondParticles.Play();
        SoundManger.Instance.PlaySound("Coin");
        Destroy(diamondCollider.gameObject);
        GameController.COINS++;
    }

    Vector3 GetCorrectedMousePosition()
    {
        // Offsets from screen centre, so (540, 960) on a 1080x1920 screen gives (0, 0); only
        // differences are used, so the offset cancels, and z is dropped in the Vector2 fields.
        return new Vector3(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2,
            Input.mousePosition.z);
    }
}
