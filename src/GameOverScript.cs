/*
 * Shows the survival time saved under the score key as minutes and seconds, redrawing it every
 * frame; whole hours drop out.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour
{
    void Start()
    {
    }
    public GameObject ScoreText;

    // Update is called once per frame
    void Update()
    {
		System.TimeSpan score = System.TimeSpan.FromSeconds(PlayerPrefs.GetFloat("score"));
		ScoreText.GetComponent<Text>().text = string.Format("{0:D2}:{1:D2} ",score.Minutes,score.Seconds);
    }
}
