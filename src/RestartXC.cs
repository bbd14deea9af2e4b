using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Button on the game over screen that reloads the game scene.
/// </summary>
public class RestartXC : MonoBehaviour
{
    public Button RestartButton;
    // Start is called before the first frame update
    void Start()
    {
        RestartButton.onClick.AddListener(ButtonClicked);
    }

    void ButtonClicked(){
        Debug.Log("Screen changed");
        SceneManager.LoadScene("GameScene");
    }

}
