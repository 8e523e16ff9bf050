/*
 * Each time the screen opens, shows the current score and high score from LevelManager, while both
 * continue actions only log a message.
 */
using LorvaTor;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class Screen_Continue1 : MenuScreenBase
{
    public Text ScoreText;
    public Text HighScoreText;
    public override void Open()
    {
        base.Open();
        ScoreText.text = LevelManager.Score.ToString();
        HighScoreText.text = LevelManager.HighScore.ToString();
    }

    public void ContinueWithVideo()
    {
        Debug.LogError("ContinueWithVideo");
    }
    
    public void ContinueWithDiamonds()
    {
        Debug.LogError("ContinueWithDiamonds");
    }

}
