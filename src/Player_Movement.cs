/*
 * Moves the player each physics step according to its form, reading the axes from Player_Input and
 * ground state from Player_Collision. It moves by translating the transform by input times speed
 * times scale divided by 1000, rather than by setting rigidbody velocity. Origin moves on both
 * axes, square and circle only horizontally. Square uses gravity 1 on ground, and circle jumps
 * with an impulse. MoveToMinPath shifts the player out of overlaps.
 */
using UnityEngine;

public class Player_Movement : MonoBehaviour
{
    [SerializeField]
    Player_Main main;

    private Vector3 targetVelocity = new Vector2(0f, 0f);

    [Range(0f, 50f)]
    [SerializeField]
    internal float O_Mass , O_gravity = 1f;

    [Range(0f, 500f)]
    [SerializeField]
    internal float O_moveSpeed = 7f;
    
    [Range(0f, 50f)]
    [SerializeField]
    internal float S_Mass = 50f , S_gravity = 30f;
    
    [Range(0f, 500f)]
    [SerializeField]
    internal float S_moveSpeed = 10f;
    
    [Range(0f, 50f)]
    [SerializeField]
    internal float C_Mass = 20f , C_gravity = 10f;
    
    [Range(0f, 500f)]
    [SerializeField]
    internal float C_moveSpeed = 15f;
    
    [SerializeField]
     internal float jumpHeight = 10f;
    internal int timeOnAir = 0;
    internal int bounceReduser = 0;
    public float jumpForce;
    void FixedUpdate()
    {
        move();
    }
    private void move()
    {
        switch (main.FORM)
        {
            default:
                break;
            case Player_Main.form.origin:

                targetVelocity = new Vector2(
                    main.inputScript.horizontalMove * O_moveSpeed,
                    main.inputScript.verticalMove * O_moveSpeed)
                    * main.transform.localScale;
                // Example: input 1 at O_moveSpeed 7 and scale 1 moves 0.007 units per physics
                // step.
                main.Rigidbody2D.transform.Translate(targetVelocity / 1000f);
                break;

            case Player_Main.form.square:
                targetVelocity = new Vector2(
                    main.inputScript.horizontalMove * S_moveSpeed,
                    0)
                    * main.transform.localScale;
                main.Rigidbody2D.transform.Translate(targetVelocity / 1000f);
                if (main.collisionScript.isOnGround())
                    main.Rigidbody2D.gravityScale = 1;
                else
                    main.Rigidbody2D.gravityScale = S_gravity;

                break;

            case Player_Main.form.circle:
                // W_isPressed reflects a held key, so holding W jumps again on every step where
                // the ground probe still hits.
                if (main.collisionScript.isOnGround() && main.inputScript.W_isPressed)
                {
                    Jump();
                }
                targetVelocity = new Vector2(
                    main.inputScript.horizontalMove * C_moveSpeed,
                    0)
                    * main.transform.localScale;

                main.Rigidbody2D.transform.Translate(targetVelocity / 1000f);

                break;
        }
    }
    void PlayDust_effect()
    {
        if (main.collisionScript.isOnGround())
        {
        }
    }
    private void Jump()
    {
        main.Rigidbody2D.AddForce(
              new Vector2(0f, 1f) * jumpForce * main.transform.localScale,
              ForceMode2D.Impulse
        );
    }
    private void Bounce()
    {

        if (main.collisionScript.isOnGround())
        {
            if (timeOnAir > 5)
            {
                timeOnAir = 0;
                bounceReduser += 3;
                var jump = Mathf.Clamp(jumpHeight - bounceReduser, 0, jumpHeight / 2f);
                if (main.Rigidbody2D.velocity.y == 0)
                {
                    bounceReduser = 0;
                }
            }
        }
        timeOnAir++;
    }

    int tryPath(Vector3 vec)
    {
        int deep = 0;
        Vector3 originV = this.transform.position;
        // Steps one unit at a time along vec until a checkRadius circle at the position overlaps
        // no collider on any layer. It then restores the start position and returns the number of
        // steps.
        while (Physics2D.OverlapCircleAll(transform.position, main.collisionScript.checkRadius).Length != 0)
        {
            deep++;
            gameObject.transform.Translate(vec);
        }

        transform.position = originV;
        return deep;
    }
    public void MoveToMinPath()
    {

        Vector3 vec = Vector3.zero;
        int up = tryPath(Vector3.up);
        int down = tryPath(Vector3.down);
        int left = tryPath(Vector3.left);
        int right = tryPath(Vector3.right);


        int min = Mathf.Min(up, down, left, right);

        // Ties go to the first in the order up, down, left, right. With up 2, down 1, left 1 and
        // right 3, the player moves one unit down.
        if (min == up)
            vec = new Vector2(0, min);
        else if (min == down)
            vec = new Vector2(0, -min);
        else if (min == left)
            vec = new Vector2(-min, 0);
        else if (min == right)
            vec = new Vector2(min, 0);

        gameObject.transform.Translate(vec);
    }

}
