/*
 * Animates a loading bar. showProgress sets a target foreground width as a fraction of the
 * background width, plus a constant growth rate per second. Update adds that rate each frame until
 * the elapsed time reaches the duration, then snaps to the exact target.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplashLoading : MonoBehaviour
{
    public Image imageProgressBackground;
    public Image imageProgressFround;
    public RectTransform rectTransformBackgroudImage;
    public RectTransform rectTransformForegroundImage;

    private bool _isAnimating;
    private Vector2 _targetSizeDelta;
    private Vector2 _velocity;
    private float _movedTime;
    private float _animationTime;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (_isAnimating)
        {
            float deltaTime = Time.deltaTime;
            rectTransformForegroundImage.sizeDelta = rectTransformForegroundImage.sizeDelta + _velocity * deltaTime;
            _movedTime = _movedTime + deltaTime;
            if (_movedTime >= _animationTime)
            {
                rectTransformForegroundImage.sizeDelta = _targetSizeDelta;
                _isAnimating = false;
            }
        }
    }

    public void showProgress(float targetProgress, float time)
    {
        _animationTime = time;
        float targetWidth = targetProgress * rectTransformBackgroudImage.sizeDelta.x;
        _targetSizeDelta = new Vector2(targetWidth, rectTransformForegroundImage.sizeDelta.y);
        // Example: background width 500, foreground 100 and showProgress(0.6, 0.25) give a target
        // of 300, a step of 200 and a velocity of 800 per second. A negative step shrinks the bar.
        // time must be above zero because it divides the step.
        float step = targetWidth - rectTransformForegroundImage.sizeDelta.x;
        _velocity = new Vector2(step/time, 0);
        _isAnimating = true;
        _movedTime = 0;
    }
}
