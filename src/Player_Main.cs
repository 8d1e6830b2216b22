/*
 * Central player state: the current form, the occupied object occ and the physics settings applied
 * for each form. In origin form occ is the player itself. BeSquare and BeCircle hide a block and
 * take its tag, sprite and physics, and BackToNormal drops the block back at the player's position
 * and restores origin settings. Par_dir steers both tail particle systems against the input each
 * frame, and Destroy ends the run through GameController.
 */
using UnityEngine;

public class Player_Main : MonoBehaviour
{
    [SerializeField]
    internal Player_Input inputScript;
    [SerializeField]
    internal Player_Collision collisionScript;
    [SerializeField]
    internal Player_Movement moveScript;

    public int life;
    public int blockLife = 5;
    public SpriteRenderer spriteRenderer;
    public Sprite OriginSprite;
    public enum form
    {
        origin,
        square,
        circle
    }

    public form FORM;
    public GameObject occ;
    public Rigidbody2D Rigidbody2D;
    private Animator animator;
    private GameController gameController;
    internal CameraObj cameraObj;

    [SerializeField]
    private GameObject boom_effect;
    [SerializeField]
    private ParticleSystem tail_particle;
    [SerializeField]
    private ParticleSystem bloackTail_particle;




    private void Awake()
    {
        gameController = FindObjectOfType<GameController>();
        cameraObj = FindObjectOfType<CameraObj>();
        // Other scripts compare occ with the player object to tell origin form from an occupied
        // block. Setting it in Awake puts it in place before any Update reads it.
        occ = gameObject;
        Rigidbody2D = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        Rigidbody2D.mass = moveScript.O_Mass;
        Rigidbody2D.gravityScale = moveScript.O_gravity;

        FORM = form.origin;
        collisionScript.SetCollider(form.origin);
        TailParticle(form.origin);
    }

    void Update()
    {
        Par_dir();
    }

    public void Destroy()
    {
        Instantiate(boom_effect, gameObject.transform.position, Quaternion.identity);
        gameObject.SetActive(false);
        // Lose_UI checks the same flag, so a death after a win does not switch to the lose screen.
        if (!gameController.isLevelFinished)
            gameController.Lose_UI();
    }
    private void Par_dir()
    {
        var vel_tail = tail_particle.velocityOverLifetime;
        // Velocity over lifetime is set opposite the input, five units per full axis: input 1 to
        // the right gives x -5. Vertical input drives z.
        vel_tail.x = inputScript.horizontalMove * -5;
        vel_tail.z = inputScript.verticalMove * -5;

        var vel_block = bloackTail_particle.velocityOverLifetime;
        vel_block.x = inputScript.horizontalMove * -5;
        vel_block.z = inputScript.verticalMove * -5;
    }

    public void BeSquare(GameObject square)
    {
        FORM = form.square;
        animator.enabled = false;
        TailParticle(form.square);
        occ = square;
        // SwitchForm, BackToNormal and Player_Input use the tag to tell which form the block is
        // in, so it is rewritten on every switch.
        occ.tag = "square";
        // The block is deactivated rather than destroyed, so BackToNormal can show it again.
        occ.SetActive(false);
        collisionScript.SetCollider(form.square);
        Block block = occ.GetComponent<Block>();
        block.Form = Block.form.square;
        block.correctSprite();
        spriteRenderer.sprite = block.spriteRenderer.sprite;
        Rigidbody2D.mass = moveScript.S_Mass;
        Rigidbody2D.gravityScale = moveScript.S_gravity;
        // Only this switch clears velocity; switching to circle keeps the current motion.
        Rigidbody2D.velocity = Vector2.zero;
    }
    public void BeCircle(GameObject circle)
    {
        FORM = form.circle;
        animator.enabled = false;
        TailParticle(form.circle);
        occ = circle;
        occ.tag = "circle";
        occ.SetActive(false);
        Block block = occ.GetComponent<Block>();
        block.Form = Block.form.circle;
        block.correctSprite();
        spriteRenderer.sprite = block.spriteRenderer.sprite;
        collisionScript.SetCollider(form.circle);
        Rigidbody2D.mass = moveScript.C_Mass;
        Rigidbody2D.gravityScale = moveScript.C_gravity;
    }

    public void SwitchForm()
    {
        if (occ.CompareTag("square"))
        {
            // Toggles in place on the same block: square becomes circle, and circle becomes
            // square.
            BeCircle(occ);
        }
        else if (occ.CompareTag("circle"))
        {
            BeSquare(occ);
        }
    }

    public void BackToNormal()
    {
        FORM = form.origin;
        animator.enabled = true;
        TailParticle(form.origin);
        Block block = occ.GetComponent<Block>();
        if (occ.CompareTag("square"))
        {
            // The block's own form, collider and mass are reset to match the tag before it is
            // shown again.
            block.BeSquare();
        }
        else if (occ.CompareTag("circle"))
        {
            block.BeCircle();
        }
        // The block reappears where the player is, not where it was taken.
        occ.transform.position = gameObject.transform.position;
        occ.SetActive(true);
        occ = gameObject;
        moveScript.MoveToMinPath();

        SetUpOriginParams();
    }

    private void SetUpOriginParams()
    {
        spriteRenderer.sprite = OriginSprite;
        collisionScript.SetCollider(form.origin);
        Rigidbody2D.mass = moveScript.O_Mass;
        Rigidbody2D.gravityScale = moveScript.O_gravity;
        Rigidbody2D.velocity = Vector2.zero;
    }

    public void TailParticle(form Form)
    {
        switch (Form)
        {
            default:
                break;
            case form.origin:
                tail_particle.Play();
                bloackTail_particle.Clear();
                bloackTail_particle.Stop();
                break;
            case form.circle:
                bloackTail_particle.Play();
                tail_particle.Clear();
                tail_particle.Stop();
                break;
            case form.square:
                bloackTail_particle.Play();
                tail_particle.Clear();
                tail_particle.Stop();
                break;
        }
    }
}
