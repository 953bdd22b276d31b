/*
 * Shows the player's money as a label whose background widens with the text. toggleVisible shows
 * or hides the background, the portrait frame, the portrait and the text together.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentMoneyContainer : MonoBehaviour {
    public Text textMoney;
    public RectTransform imageBackgroundRectTransform;
    public int oneCharactorLength;
    public GameObject imageBackground;
    public GameObject imagePortraitRoundPanel;
    public GameObject imagePortrait;
    public GameObject txtMoney;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setMoney(int amountMoney)
    {
        // The amount is divided by 1000 and shown with the 元 suffix, so 1500 becomes "1.5元".
        textMoney.text = (amountMoney / 1000f) + "元";
        // With oneCharactorLength 40, "1.5元" has 4 characters, which gives 4*40+120 = 280. The
        // minimum below then raises this to 320.
        int lenghth = textMoney.text.Length * oneCharactorLength + 120;
        if(lenghth < 320)
        {
            lenghth = 320;
        }
        imageBackgroundRectTransform.sizeDelta = new Vector2(lenghth, imageBackgroundRectTransform.sizeDelta.y);
    }

    public void toggleVisible(bool isVisible)
    {
        imageBackground.SetActive(isVisible);
        imagePortraitRoundPanel.SetActive(isVisible);
        imagePortrait.SetActive(isVisible);
        txtMoney.SetActive(isVisible);
    }
}
