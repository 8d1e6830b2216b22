/*
 * Reads the movement axes and the W, J and K keys each frame into fields that the other player
 * components read, and acts on J and K itself. While a block is occupied, K toggles its form and J
 * leaves it. In origin form, J tries to take over a nearby block through CheckBlock.
 */
using UnityEngine;

public class Player_Input : MonoBehaviour
{
    [SerializeField]
    Player_Main main;

    internal float horizontalMove = 0f;
    internal float verticalMove = 0f;
    internal bool K_isPressed = false;
    internal bool J_isPressed = false;
    internal bool W_isPressed = false;
    internal bool W_isUp = false;

    void Update()
    {
        GetInput();
    }

    private void GetInput()
    {
        horizontalMove = Input.GetAxis("Horizontal");
        verticalMove = Input.GetAxis("Vertical");
        W_isPressed = Input.GetKey(KeyCode.W);
        W_isUp = Input.GetKeyUp(KeyCode.W);
        K_isPressed = Input.GetKeyDown(KeyCode.K);
        J_isPressed = Input.GetKeyDown(KeyCode.J);

        //choose the form
        if (main.occ.CompareTag("square") || main.occ.CompareTag("circle"))
        {
            if (K_isPressed)
            {
                main.SwitchForm();
            }
            if (J_isPressed)
            {
                main.BackToNormal();
            }
        }
        else
        {
            if (main.occ == gameObject)
            {
                if (J_isPressed)
                {
                    main.collisionScript.CheckBlock();
                }
            }
        }
    }
}
