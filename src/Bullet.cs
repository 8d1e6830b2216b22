/*
 * Moves a bullet along direction at moveSpeed each frame until its trigger touches any collider.
 * It then stops, hides itself, plays the burst particles and destroys itself three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float moveSpeed = 5f;
    public Vector2 direction;
    public ParticleSystem boomPart;
    private BoxCollider2D boxCollider;
    private SpriteRenderer spriteRenderer;
    private bool hitObject;
    // Start is called before the first frame update
    void Start()
    {
        boxCollider = GetComponent<BoxCollider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!hitObject)
        {
            gameObject.transform.Translate((direction * moveSpeed) * Time.deltaTime);
        }
    }
    /// <summary>
    /// Any trigger contact counts, whatever its tag. The collider is disabled so that later
    /// contacts do not start the sequence again.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        hitObject = true;
        boxCollider.enabled = false;
        spriteRenderer.enabled = false;
        boomPart.Play();
        StartCoroutine(Destoy());
    }
    IEnumerator Destoy()
    {
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }
}
