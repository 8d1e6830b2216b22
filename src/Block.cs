/*
 * A block the player can occupy, shown as a square or a circle whose sprite reflects its remaining
 * life. Start and BeSquare/BeCircle take the rigidbody mass from the player's movement settings,
 * and each form switch enables only the collider that matches. Bullet particles lower life, and at
 * zero the block spawns the effect for its form and destroys itself.
 */
using UnityEngine;

public class Block : MonoBehaviour
{
    public Player_Main main;
    public Sprite[] circleSprites;
    public Sprite[] squareSprites;
    public SpriteRenderer spriteRenderer;
    private BoxCollider2D boxCollider;
    private CircleCollider2D circleCollider;
    private Rigidbody2D rBody;

    public enum form
    {
        square,
        circle
    }
    public form Form;
    public GameObject S_boom_effect;
    public GameObject C_boom_effect;

    /// <summary>
    /// This is also copied to and from Player_Main.blockLife while the player occupies the block.
    /// </summary>
    public int life = 5;

    void Start()
    {
        main = FindObjectOfType<Player_Main>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        boxCollider = GetComponent<BoxCollider2D>();
        circleCollider = GetComponent<CircleCollider2D>();
        rBody = GetComponent<Rigidbody2D>();
        if (Form == form.square)
        {
            rBody.mass = main.moveScript.S_Mass;
        }
        else if (Form == form.circle)
        {
            rBody.mass = main.moveScript.C_Mass;
        }
        correctSprite();
    }

    public void correctSprite()
    {
        if (Form == form.square)
        {
            // The sprite arrays are indexed by life - 1, so life 5 shows element 4. Life must stay
            // between 1 and the array length or this throws.
            spriteRenderer.sprite = squareSprites[life - 1];
        }
        else if (Form == form.circle)
        {
            spriteRenderer.sprite = circleSprites[life - 1];
        }
    }

    void Update()
    {

    }
    private void OnParticleCollision(GameObject col)
    {
        if (col.gameObject.CompareTag("bullet"))
        {
            TakeDamege();

        }
    }
    public void TakeDamege()
    {
        // Once life is zero, a further hit returns here, so Destoy is not reached a second time
        // and no sprite is looked up at index -1.
        if (life <= 0)
            return;
        life--;
        if (life <= 0)
        {
            Destoy();
        }
        else
        {
            correctSprite();
        }
    }

    public void Destoy()
    {

        if (Form == form.square)
        {
            Instantiate(S_boom_effect, gameObject.transform.position, Quaternion.identity);
        }
        if (Form == form.circle)
        {
            Instantiate(C_boom_effect, gameObject.transform.position, Quaternion.identity);
        }
        Destroy(gameObject);
    }

    public void BeSquare()
    {
        Form = form.square;
        boxCollider.enabled = true;
        circleCollider.enabled = false;
        rBody.mass = main.moveScript.S_Mass;
        correctSprite();
    }
    public void BeCircle()
    {
        Form = form.circle;
        boxCollider.enabled = false;
        circleCollider.enabled = true;
        rBody.mass = main.moveScript.C_Mass;
        correctSprite();
    }

}
