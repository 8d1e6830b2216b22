/*
 * Main menu setup that connects the play and quit buttons when the scene starts. Play loads build
 * index 1, and quit closes the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Main_menu : MonoBehaviour
{
    public Button pLayB;
    public Button optionsB;
    public Button levelsB;
    public Button quitB;
    public Object MainMenu;
    public Object LevelsMenu;
    public Object OptionsMenu;

    // Start is called before the first frame update
    void Start()
    {
        pLayB.onClick.AddListener(PlayTheGame);
        quitB.onClick.AddListener(QuitTheGame);
    }
    public void PlayTheGame()
    {
        // Index 1 is a position in the build settings scene list, so reordering scenes changes
        // what Play opens.
        SceneManager.LoadScene(1);
    }
    public void QuitTheGame()
    {
        Application.Quit();
    }
}
