/*
 * A door that opens whenever every Switch in the scene is on and closes otherwise, rechecked each
 * frame. While it is open, pressing J with the player inside its trigger and in origin form ends
 * the level as a win.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public Switch[] switches;
    private Player_Main main;
    private GameController gameController;
    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private Sprite Open;
    [SerializeField]
    private Sprite Closed;

    public bool isOpen;
    private bool touchPLayer;
    private BoxCollider2D collider_;
    // Start is called before the first frame update
    void Start()
    {
        // The switches are collected once at Start, so switches created later are not counted.
        // With no switches at all, IsAllSwitchOn returns true and the door is open from the first
        // frame.
        switches = FindObjectsOfType(typeof(Switch)) as Switch[];
        main = FindObjectOfType<Player_Main>();
        gameController = FindObjectOfType<GameController>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        collider_ = GetComponent<BoxCollider2D>();
        spriteRenderer.sprite = Closed;
        isOpen = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsAllSwitchOn())
        {
            OpenDoor();
            CheckDoor();
        }
        else
        {
            CloseDoor();
        }

    }
    public bool IsAllSwitchOn()
    {
        foreach (var s in switches)
        {
            if (!s.isOn)
                return false;
        }
        return true;
    }
    void OpenDoor()
    {
        isOpen = true;
        spriteRenderer.sprite = Open;
    }

    void CloseDoor()
    {
        isOpen = false;

        spriteRenderer.sprite = Closed;
    }

    void CheckDoor()
    {
        // J_isPressed is true only on the frame J goes down, so the press has to happen while the
        // player touches the door. touchPLayer is kept up to date by the enter and exit triggers.
        if (touchPLayer && main.inputScript.J_isPressed && main.FORM == Player_Main.form.origin)
        {
            gameController.Win_UI();
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            touchPLayer = true;
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            touchPLayer = false;
        }
    }
}
