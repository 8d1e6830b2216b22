/*
 * Turret that targets the Player_Main found at Start. When followTarget is set, it turns toward
 * the target each frame, and its child particle system plays only while the player is within
 * range. A player in square form that enters the trigger with a vertical speed of at least
 * SpeedToDie destroys the turret and spawns boom_effect.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
    private Transform m_transform;

    private float MinunsDegree;

    private Vector2 direction;

    public float SpeedToDie;

    private Transform target;
    private GameController gameController;
    public GameObject boom_effect;
    [SerializeField] private bool followTarget;

    private ParticleSystem BulletParticle;
    public float range;

    void Start()
    {
        BulletParticle = GetComponentInChildren<ParticleSystem>();
        gameController = FindObjectOfType<GameController>();
        m_transform = transform;
        target= FindObjectOfType<Player_Main>().gameObject.transform;
        BulletParticle.Play();
    }
    void RotateToTarget()
    {
        direction = target.position - m_transform.position;
        // Atan2 returns radians, which are scaled to degrees about the z axis. A target directly
        // above gives 90 degrees before MinunsDegree is subtracted.
        Quaternion rotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x)* 180.0f / Mathf.PI - MinunsDegree, Vector3.forward);
        m_transform.rotation = rotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (followTarget)
        {
            RotateToTarget();
        }
        float distance = (transform.position - target.position).magnitude;
        // Checking the particle state means Play and Stop are called only when the state has to
        // change.
        if (distance < range && !BulletParticle.isPlaying)
        {
            BulletParticle.Play();
        }
        else if (distance >= range && !BulletParticle.isStopped)
        {
            BulletParticle.Stop();
        }
    }
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Player"))
        {
            Player_Main player = collider.gameObject.GetComponent<Player_Main>();
            if(Mathf.Abs(player.Rigidbody2D.velocity.y)>= SpeedToDie && player.FORM==Player_Main.form.square)
            {
                Instantiate(boom_effect, gameObject.transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }
}
