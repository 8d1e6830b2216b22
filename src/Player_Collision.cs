/*
 * Handles the player's colliders, ground and roof checks, bullet damage and the taking over of
 * nearby blocks. SetCollider enables just the collider for a form. isOnGround probes with a box
 * for square and a circle for circle, and reports false for origin. A bullet hit costs the
 * player's own life while it occupies nothing, or the occupied block's life, which ejects the
 * player when it runs out. CheckBlock hands the first touching block to Player_Main.
 */
using UnityEngine;

public class Player_Collision : MonoBehaviour
{
    [SerializeField]
    Player_Main main;

    [SerializeField]
    internal CircleCollider2D originCollider;
    [SerializeField]
    internal CircleCollider2D circleCollider;
    [SerializeField]
    internal BoxCollider2D squareCollider;
    [SerializeField]
    internal LayerMask whatIsGround;
    [SerializeField]
    internal Transform GroundCheck;
    [SerializeField]
    internal Transform RoofCheck;
    [SerializeField]
    internal float checkRadius = 0.05f;
    bool SquareOnAir = false;
    bool SquareLanding = false;

    public void SetCollider(Player_Main.form Form)
    {
        switch (Form)
        {
            default:
                break;
            case Player_Main.form.origin:
                originCollider.enabled = true;
                circleCollider.enabled = false;
                squareCollider.enabled = false;
                break;
            case Player_Main.form.circle:
                originCollider.enabled = false;
                circleCollider.enabled = true;
                squareCollider.enabled = false;
                break;
            case Player_Main.form.square:
                originCollider.enabled = false;
                circleCollider.enabled = false;
                squareCollider.enabled = true;
                break;
        }
    }

    void Awake()
    {
        SetCollider(Player_Main.form.origin);
    }
    private void Update()
    {
        // Vertical speed of 0.1 or more in square form tints the player red and marks it airborne.
        // Every other state resets the tint to white.
        if (Mathf.Abs(main.Rigidbody2D.velocity.y) >= 0.1f && main.FORM == Player_Main.form.square)
        {
            main.spriteRenderer.color = Color.red;
            SquareOnAir = true;
        }
        else
        {
            main.spriteRenderer.color = Color.white;
        }
        if (SquareOnAir)
        {
            if (isOnGround())
            {
                SquareLanding = true;
                SquareOnAir = false;
            }
        }
        if (SquareLanding)
        {
            SquareLanding = false;
        }
    }


    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(GroundCheck.position, checkRadius);
    }

    void OnParticleCollision(GameObject col)
    {
        if (col.gameObject.CompareTag("bullet"))
        {
            // occ equal to this object is the case where the player occupies no block, so the hit
            // lowers the player's life and Player_Main.Destroy runs at zero.
            if (main.occ == gameObject)
            {
                main.life--;
                if (main.life <= 0)
                    main.Destroy();
            }
            else if (main.occ.CompareTag("square") || main.occ.CompareTag("circle"))
            {
                Block block = main.occ.GetComponent<Block>();
                // blockLife is the occupied block's life while the block is hidden. It is written
                // back so the block's sprite shows the damage, and the player then copies that
                // sprite. Example: blockLife 2 becomes 1, and the block shows sprite index 0.
                main.blockLife--;
                if (main.blockLife <= 0)
                {
                    // The block is first moved to the player, so its destroy effect spawns where
                    // the player is. BackToNormal then restores origin form.
                    block.transform.position = gameObject.transform.position;
                    block.Destoy();
                    main.BackToNormal();
                }
                else
                {
                    block.life = main.blockLife;
                    block.correctSprite();
                    main.spriteRenderer.sprite = block.spriteRenderer.sprite;
                }
            }
        }
    }

    public bool isOnGround()
    {
        switch (main.FORM)
        {
            default:
                break;
            case Player_Main.form.square:
                // A 1 by 0.3 box centred on GroundCheck, with no rotation.
                return Physics2D.OverlapBox(GroundCheck.position, new Vector2(1, 0.3f), 0, whatIsGround);
            case Player_Main.form.circle:
                return Physics2D.OverlapCircle(GroundCheck.position, checkRadius, whatIsGround);
        }

        return false;
    }
    public bool isOnRoof()
    {
        return Physics2D.OverlapCircle(RoofCheck.position, checkRadius, whatIsGround);
    }

    internal void CheckBlock()
    {
        // Searches a circle 0.1 larger than the origin collider around the player, on all layers.
        // The loop stops at the first result tagged square or circle, in the order
        // OverlapCircleAll returns them.
        Collider2D[] blocks = Physics2D.OverlapCircleAll(transform.position, originCollider.radius + 0.1f);
        for (int i = 0; i < blocks.Length; i++)
        {
            if (blocks[i].gameObject.tag == "square")
            {
                main.BeSquare(blocks[i].gameObject);
                // The player snaps onto the block and inherits its remaining life as blockLife.
                gameObject.transform.position = blocks[i].transform.position;
                Block block = blocks[i].GetComponent<Block>();
                main.blockLife = block.life;
                break;
            }
            else if (blocks[i].gameObject.tag == "circle")
            {
                main.BeCircle(blocks[i].gameObject);


                gameObject.transform.position = blocks[i].transform.position;
                Block block = blocks[i].GetComponent<Block>();
                main.blockLife = block.life;
                break;
            }
        }
    }
}
