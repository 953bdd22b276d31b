/*
 * Red-bag progress indicator whose mask height is maskTotalHeight multiplied by a progress
 * fraction. setProgress applies a height at once. setProgressAnimation instead starts a linear
 * resize that Update advances each frame. When an animation finishes at progress 1 or above, the
 * normal image is shown, and after delayTime the object hides itself and notifies the listener.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GamingRedbag : MonoBehaviour
{
    public GameObject hongbaoNormal;
    public GameObject hongbaoMask;
    public RectTransform maskRectTransform;
    public int maskTotalHeight;

    public float delayTime;
    
    private bool _animation;
    private Vector2 _targetSize;
    private Vector2 _velocity;
    private float _animationTime;
    private float _animationDuration;
    private float _targetprogress;
    private OnGamingRedbagActionListener _listener;


    public void setOnGaingRedbagActionListener(OnGamingRedbagActionListener listener)
    {
        _listener = listener;
    }

    IEnumerator delayNotifyStepOk(float time)
    {
        yield return new WaitForSeconds(time);
        // The object is hidden before the listener runs. StartCoroutine was called on this
        // component, so the coroutine continues after SetActive(false) only to this point.
        this.gameObject.SetActive(false); 
        if (_listener != null)
        {
            _listener.onGamingStepOk();
        }
    }


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame adds velocity times the frame time until the elapsed time reaches the
        // duration. At that point the mask snaps exactly to the target, which removes any
        // accumulated overshoot.
        if (this._animation == true)
        {
            float deltaTime = Time.deltaTime;
            _animationTime += deltaTime;
            if (_animationTime >= _animationDuration)
            {
                maskRectTransform.sizeDelta = _targetSize;
                _animation = false;
                // Completion is signalled only when the target reaches full progress. For partial
                // targets the mask simply stays at the reached height.
                if (_targetprogress >= 1f)
                {
                    this.toggleState(true);
                    StartCoroutine(delayNotifyStepOk(delayTime));
                }
            }
            else
            {
                maskRectTransform.sizeDelta += _velocity*deltaTime;
            }
        }
    }

    //正常图不带圆环，mask带圆环
    public void toggleState(bool normal)
    {
        hongbaoNormal.SetActive(normal);
        hongbaoMask.SetActive(!normal);
    }

    public void setProgressAnimation(float progress, float animationTime)
    {
  
        // The object is activated first because an inactive object gets no Update calls.
        this.gameObject.SetActive(true);
        LogUtils.Log("setProgressAnimation,progress:"+progress +",animationTime:"+animationTime);
        toggleState(false);
        _targetprogress = progress;
        _animation = true;
        // With an animationTime of 0, the first Update already meets the duration and the mask
        // snaps straight to the target.
        _animationDuration = animationTime;
        _animationTime = 0;
        Vector2 initSize = maskRectTransform.sizeDelta;
        // Only the height changes, so the x velocity is always 0. For example, maskTotalHeight
        // 400, a current height of 100, progress 0.5 and 2 seconds give a target of 200 and a
        // speed of 50 per second.
        _targetSize = new Vector2(initSize.x, maskTotalHeight * _targetprogress);
        float vx = (_targetSize.x - initSize.x)/_animationDuration;
        float vy = (_targetSize.y - initSize.y)/_animationDuration;
        this._velocity = new Vector2(vx, vy);
    }

    public void setProgress(float progress)
    {
        // Progress of 1 or more shows the normal image. Anything lower shows the mask.
        toggleState(progress >= 1f);
        Vector2 curSize = maskRectTransform.sizeDelta;
        Vector2 newSize = new Vector2(curSize.x, maskTotalHeight*progress);
        maskRectTransform.sizeDelta = newSize;
    }
}
