/*
 * Scene navigation for the demo screen: the back button or the Submit axis loads build scene 0,
 * and the quit button closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DemoMenu : MonoBehaviour
{
    public Button back_to_Level1_buttom;
    public Button quitButton;
    
    void Start()
    {
        back_to_Level1_buttom.onClick.AddListener(BackTo);
        quitButton.onClick.AddListener(Quit);
    }

    // Update is called once per frame
    void Update()
    {
        // Submit must read exactly 1, which happens only when the axis is fully held.
        if (Input.GetAxis("Submit") == 1)
        {
            BackTo();
        }
    }
    public void BackTo()
    {
        SceneManager.LoadScene(0);
    }
    public void Quit()
    {
        Application.Quit();
    }
}
