/*
 * Animates a progress bar fill whose full width is the background width minus 32 units.
 * setProgress sets up a constant horizontal growth rate, and Update applies it each frame until
 * animTime has passed, then snaps to the exact target. setProgressWithoutAnimation sets the width
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    public GameObject UIImageBG;
    public GameObject UIImageFG;
    public GameObject UITextTargetScore;
    public GameObject UITextCurrentScore;

    public RectTransform rectTransformUIImageBG;
    public RectTransform rectTransformUIImageFG;
    public Text textTargetScore;
    public TextCurrentScore textCurrentScore;
    public GameObject texiao;//特效
    public GameObject imageBGForGround;//背景

    /// <summary>
    /// The progress of the last finished animation; setProgress measures its distance from here.
    /// </summary>
    private float _progressCurrent;

    private float _progressTarget;

    private bool _isMove;

    public float animTime = 0.35f;
    
    private float _countTime;

    private Vector2 _sizeVel = Vector2.zero;
    private Vector2 _targetSize = Vector2.zero;
    
    public void setTargetScore(int score)
    {
        textTargetScore.text = "" + score;
    }

    public void setCurrentScore(int score)
    {
        textCurrentScore.updateScore(score);
                
    }
    //设置进度
    public void setProgress(float progress)
    {
        LogUtils.Log("ProgressBar setProgress:"+progress);
        // Values above 1 are clamped; values below 0 are used as given.
        if (progress > 1)
        {
            progress = 1;
        }

        _progressTarget = progress;
        // Example: with a 532-wide background the track is 500; going from 0.2 to 0.6 gives a
        // distance of 200, a speed of about 571 per second at 0.35 s, and a target width of 300.
        int distance = (int)((_progressTarget-_progressCurrent) * (rectTransformUIImageBG.sizeDelta.x - 32));
        _sizeVel = new Vector2(distance/animTime,0);
        _targetSize = new Vector2((rectTransformUIImageBG.sizeDelta.x - 32) * progress, rectTransformUIImageFG.sizeDelta.y); 
        _isMove = true;

        // The effect and the fill background are shown for any progress other than exactly 0.
        texiao.SetActive(progress != 0);
        imageBGForGround.SetActive(progress != 0);
    }

    //设置进度，不使用动画
    public void setProgressWithoutAnimation(float progress)
    {
        texiao.SetActive(progress != 0);
        imageBGForGround.SetActive(progress != 0);
        rectTransformUIImageFG.sizeDelta = new Vector2((rectTransformUIImageBG.sizeDelta.x - 32) * progress, rectTransformUIImageFG.sizeDelta.y);
        // A running animation stops here, and the next one starts from this width.
        _isMove = false;
        _countTime = 0;
        _progressCurrent = progress;

    }

    // Start is called before the first frame update
    void Start()
    {
        // The fill starts empty while keeping its height.
        rectTransformUIImageFG.sizeDelta = new Vector2(0, rectTransformUIImageFG.sizeDelta.y);
    }

    // Update is called once per frame
    void Update()
    {
        if (_isMove)
        {
            float time = Time.deltaTime;
            // The int cast in setProgress can leave a small shortfall, which the snap at the end
            // of the animation removes.
            rectTransformUIImageFG.sizeDelta += time * _sizeVel;;
            _countTime += time;
            if (_countTime > animTime)
            {
                // Because _progressCurrent changes only here, a new setProgress during an
                // animation measures from the last finished value. The snap still lands on the new
                // target.
                rectTransformUIImageFG.sizeDelta = _targetSize;
                _isMove = false;
                _progressCurrent = _progressTarget;
                _countTime = 0;
            }
        }
    }
    
    
}
