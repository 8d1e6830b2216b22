/*
 * Pressure-plate toggle that starts off. When a collider tagged square, circle or Player enters
 * its trigger, it shows the on sprite, sets the Down flag on the Animator and enables both 2D
 * lights. The matching exit reverses all of this. It needs a SpriteRenderer on the object and an
 * Animator on it or on a child.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class Switch : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private Sprite sprite_On;

    [SerializeField]
    private Sprite sprite_Off;
    public bool isOn;
    private Animator animator;

    [SerializeField]
    private Light2D light1, light2;

    private void Start()
    {
        spriteRenderer=GetComponent<SpriteRenderer>();
        animator = GetComponentInChildren<Animator>();
        spriteRenderer.sprite = sprite_Off;
        isOn= false;
        light1.enabled = false;
        light2.enabled = false;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("square")|| col.gameObject.CompareTag("circle") ||col.gameObject.CompareTag("Player"))
        {
            isOn = true;
            light1.enabled = true;
            light2.enabled = true;
            spriteRenderer.sprite = sprite_On;
            animator.SetBool("Down", true);
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("square") || col.gameObject.CompareTag("circle") || col.gameObject.CompareTag("Player"))
        {
            // Any one tagged collider leaving turns the switch off, even if another tagged
            // collider is still inside.
            isOn = false;
            spriteRenderer.sprite = sprite_Off;
            animator.SetBool("Down", false);
            light1.enabled = false;
            light2.enabled = false;
        }
    }
}
