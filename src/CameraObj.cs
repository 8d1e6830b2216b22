/*
 * Makes the camera follow the player. Each physics step, a goal point is dragged just far enough
 * to stay within radius of the player on each axis, and the camera moves a fraction t of the way
 * toward it. CameraShake starts a coroutine that lasts duration seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraObj : MonoBehaviour
{
    private GameController gameController;
    // Start is called before the first frame update

    public Transform target;
    public float t;
    public float radius = 10;
    public float duration = 1f;

    private float goalX;
    private float goalY;

    public AnimationCurve curve;

    void Start()
    {
        gameController = FindObjectOfType<GameController>();
        target = FindObjectOfType<Player_Main>().gameObject.transform;
        transform.position = target.position;
        goalX = target.position.x;
        goalY = target.position.y;
    }

    private void FixedUpdate()
    {
        var potentialTargetX = target.position.x;
        var potentialTargetY = target.position.y;
        // The goal is kept within radius of the target on each axis; with radius 10 and target x
        // 3, goalX stays in -7 to 13.
        goalX = Mathf.Clamp(goalX, potentialTargetX - radius, potentialTargetX + radius);
        goalY = Mathf.Clamp(goalY, potentialTargetY - radius, potentialTargetY + radius);
        Vector3 original = transform.position;
        Vector3 goTo = new Vector3(goalX, goalY, 0f);
        // Lerp closes the share t of the remaining gap on each step: with t 0.1, a 5-unit gap
        // shrinks by 0.5. The goal's z is 0, so the camera's z is pulled toward 0 as well.
        transform.position = Vector3.Lerp(original, goTo, t);
    }

    public void CameraShake()
    {
        StartCoroutine(CameraShake_Cor());
    }
    IEnumerator CameraShake_Cor()
    {
        float elapseTime = 0;
        // elapseTime / duration runs from near 0 up to 1, which is the range the curve is sampled
        // over. The loop yields once per frame.
        while (elapseTime < duration)
        {
            elapseTime += Time.deltaTime;
            var strength = curve.Evaluate(elapseTime / duration);
            var rand = Random.insideUnitSphere;
            Debug.Log("Shake");
            yield return null;
        }
    }
}
