/*
 * Loads the game scene when the assigned start button is clicked; Start wires up the listener.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    public Button startButton;
    void Start()
    {
        startButton.onClick.AddListener(ButtonClicked);
    }

    void ButtonClicked(){
        Debug.Log("Screen changed");
        SceneManager.LoadScene("GameScene");
    }
}
