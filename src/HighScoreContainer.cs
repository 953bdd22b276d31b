/*
 * Shows the high score as "最佳:" plus the number, and widens the background to fit it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreContainer : MonoBehaviour {
    public Text textScore;
    public RectTransform imageBackgroundRectTransform;
    public int oneCharactorLength;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setHighScore(int hightScore)
    {
        textScore.text = "最佳:"+ hightScore;
        // For example, score 120 gives "最佳:120", which has 6 characters. With oneCharactorLength
        // 30 that is 6*30+50 = 230, raised below to the minimum of 250.
        int lenghth = textScore.text.Length * oneCharactorLength + 50;
        if(lenghth < 250)
        {
            lenghth = 250;
        }
        imageBackgroundRectTransform.sizeDelta = new Vector2(lenghth, imageBackgroundRectTransform.sizeDelta.y);
    }
}
