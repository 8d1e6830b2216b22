using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class Levels_menu : MonoBehaviour
{
    public Button level_1;
    public Button Back;
    // Start is called before the first frame update
    void Start()
    {
        level_1.onClick.AddListener(GotoLevel_1);
    }

    public void GotoLevel_1()
    {
        // Loads build index 1 directly, the same scene the main menu's play button opens.
        SceneManager.LoadScene(1);
    }
}
