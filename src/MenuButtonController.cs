/*
 * Keyboard or gamepad selection for a single menu entry. Each instance moves its own index with
 * the Vertical axis and plays the "selected" animation while that index equals thisIndex. Holding
 * Submit while selected sets "press" and fires ONPress. Because every entry keeps its own index,
 * entries stay in step only if they start with equal values and share maxIndex. Releasing after a
 * press sets disableOnce, which makes the next PlaySound call skip its clip.
 */
using UnityEngine;
using UnityEngine.Events;

public class MenuButtonController : MonoBehaviour
{
    public UnityEvent ONPress;

    public int index;

    [SerializeField]
    private bool keyDown;

    [SerializeField]
    private int maxIndex;

    public AudioSource audioSource;
    private Main_menu main_Menu;

    [SerializeField] 
    private Animator animator;

    [SerializeField]
    private int thisIndex;

    public bool disableOnce;
    // Start is called before the first frame update
    void Start()
    {
        audioSource=GetComponent<AudioSource>();
        main_Menu = FindObjectOfType<Main_menu>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetAxis("Vertical") != 0)
        {
            // keyDown latches so that one tilt moves the index by only one step. It resets once
            // the axis returns to 0.
            if (keyDown == false)
            {
                if (Input.GetAxis("Vertical") < 0)
                {
                    // Moving down wraps around: with maxIndex 2, the index goes 0, 1, 2, 0.
                    if (index < maxIndex)
                    {
                        index++;
                    }
                    else
                    { 
                        index = 0;
                    }
                }
                else if (Input.GetAxis("Vertical") > 0)
                {
                    if (index > 0)
                    {
                        index--;
                    }
                    else
                    {
                        index = maxIndex;
                    }
                }
                keyDown = true;
            }
        }
        else
        {
            keyDown = false;
        }
        if(index == thisIndex)
        {
            animator.SetBool("selected", true);
            if (Input.GetAxis("Submit") == 1)
            {
                animator.SetBool("press", true);
                ONPress.Invoke();
            }
            else
            {
                if(animator.GetBool("press")== true)
                {
                    disableOnce = true;
                    animator.SetBool("press",false);
                }
            }
        }
        else
        {
            animator.SetBool("selected", false);
        }
    }

    private void PlaySound(AudioClip whichSound)
    {
        if (!disableOnce)
        {
            audioSource.PlayOneShot(whichSound);
        }
        else
        {
            disableOnce = false;
        }

    }
}
