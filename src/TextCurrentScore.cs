using UnityEngine;
using UnityEngine.UI;

public class TextCurrentScore : MonoBehaviour
{
    public Animator animator;
    public Text textScore;
    private int _score;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The new score only appears when the animation event calls onAnimationMiddle, so the digits
    /// change at the midpoint of the shrink animation.
    /// </summary>
    public void updateScore(int score)
    {
        _score = score;
        playBig2NormalAnimation();
    }

    public void playBig2NormalAnimation()
    {
        // This restarts the animation from time 0 on layer 0, even if it is already playing.
        animator.Play("ScoreBig2Normal",0,0);
    }

    public void onAnimationMiddle()
    {
       textScore.text = "" + _score;
    }
}
