using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Back is exposed for the inspector but gets no listener here.
/// </summary>
public class Options_menu : MonoBehaviour
{
    public Button Back;
    // Start is called before the first frame update
    void Start()
    {
    }
}
