/*
 * Retry button that is always selected. It fires invokeMethod on Awake, and each frame Submit at 1
 * plays the press animation and restarts the level.
 */
using UnityEngine;
using UnityEngine.Events;

public class TryAgainButton : MonoBehaviour
{
    [SerializeField] 
    private Animator animator;

    private GameController gameController;

    public UnityEvent invokeMethod;
    void Awake()
    {
        gameController = FindObjectOfType<GameController>();

        invokeMethod.Invoke();
    }
    void Update()
    {
        animator.SetBool("selected", true);
        if (Input.GetAxis("Submit") == 1)
        {
            animator.SetBool("press", true);
            gameController.RestartLevel();
        }
    }
}
