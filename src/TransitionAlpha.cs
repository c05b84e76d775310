using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class TransitionAlpha : BaseTween
{
    //Target alpha value
    public float from = 1.0f;
    public float to;
    public float duration = 1.0f;
    public float delay;
    public bool runOnStart = true;
    public bool oneTime = true;
    [Header("In Loop")]
    public bool useDelayInLoop; //use delay for each loop or not;

    [Header("Tween Type")]
    public TweenType type;      //see what effect use for this animtion 
    public EaseType easing;     //easing function options

    public UnityEvent completeAction;

    [Header("Custom Param to Use")]
    public TransitionParams[] transitionParams; //for wrap all params_ for reuse


    //Alpha target
    bool isRunning_;
    Image image_;
    SpriteRenderer spRend_;
    Text text_;
    CanvasGroup canvasGroup_;

    //parameters to send in changeValue function
    float t_;

    Color temp_;
    /// <summary>
    /// Uses the first component found, in this order: Image, SpriteRenderer, Text, CanvasGroup. At
    /// least one must be present. For a CanvasGroup only the alpha is read and written.
    /// </summary>
    Color target
    {
        get
        {
            if(image_) return image_.color;
            else if(spRend_) return spRend_.color;
            else if(text_) return text_.color;
            else return new Color(0,0,0,canvasGroup_.alpha);
        }

        set
        {
            if(image_) image_.color = value;
            else if(spRend_) spRend_.color = value;
            else if(text_) text_.color = value;
            else canvasGroup_.alpha = value.a;
        }
    }

    //for reverse when ping_pong
    int dir_ = 1;

    TransitionParams currentParam_;

    void Awake()
    {
        //cache Object
        image_ = GetComponent<Image>();
        text_ = GetComponent<Text>();
        spRend_ = GetComponent<SpriteRenderer>();
        canvasGroup_ = GetComponent<CanvasGroup>();
    }

    void Start()
    {
        // When false, nothing runs until playForward, playReverse or start is called.
        if(runOnStart == false) return;

        currentParam_ = new TransitionParams();
        currentParam_.duration = duration;
        currentParam_.delay = delay;
        currentParam_.easing = easing;
        startTransition();
    }

    //in this section; using old style of easing by time base;
    void Update()
    {
        if(isRunning_ == false) return;

        // dir_ is -1 in reverse, so t_ runs down from the duration to 0.
        t_ += Time.deltaTime * dir_;

        //set Target
        temp_ = target;
        temp_.a = Easing.changeValue(from, to, t_, currentParam_.duration, currentParam_.easing);
        target = temp_;

        //check for complete
        if((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            // Sets the exact end value, since t_ can overshoot on the last frame.
            temp_ = target;
            temp_.a = dir_ == 1 ? to : from;
            target = temp_;

            switch(type)
            {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    // Listeners are cleared, so they fire once and must be added again for the
                    // next play.
                    completeAction.RemoveAllListeners();
                    break;
                case TweenType.Loop:
                    // Goes back to the start of its direction. The tween keeps running with no delay
                    // unless useDelayInLoop restarts it through the delay path.
                    t_ = dir_ == 1 ? 0 : currentParam_.duration;
                    //Set target to begin
                    temp_ = target;
                    temp_.a = dir_ == 1 ? from : to;
                    target = temp_;

                    completeAction.Invoke();
                    if (useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }

                    break;
                // Reverses direction and starts again from the end just reached.
                case TweenType.PingPong:
                    t_ = dir_ == 1 ? currentParam_.duration : 0;

                    //invert Direction
                    dir_ *= -1;
                    
                    completeAction.Invoke();
                    if (useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }
                    break;
            }

            // Removes the component after the first completion, so Loop and PingPong also end
            // after one pass.
            if (oneTime == true)
                Destroy(this);
        }
    }

    void delayStart(){
        isRunning_ = true;
    }

    void startTransition(){
        // With no delay, playback starts on the next Update.
        if(currentParam_.delay <= 0.0f){
            currentParam_.delay = 0f;
            isRunning_ = true;
        }
        else{
            Invoke("delayStart", currentParam_.delay);
        }
    }

    //API
    public void playForward()
    {
        start(true);
    }

    public void playReverse()
    {
        start(false);
    }

    public void start(bool forward = true, int trIndex = -1)
    {
        // -1 or an out-of-range index uses the Inspector fields. Otherwise that array entry is
        // used, and changes to it stay in the array.
        if(trIndex == -1 || trIndex >= transitionParams.Length)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
        }
        else
        {
            //set current value to custom Params
            currentParam_ = transitionParams[trIndex];
        }

        //begin from 0:
        t_ = forward ? 0 : currentParam_.duration;

        //if reverse is istrue, we reverse the process
        dir_ = forward ? 1 : -1;

        //add delay class
        startTransition();
    }

    /// <summary>
    /// Sets alpha right away and does not stop a running tween.
    /// </summary>
    public void resetAlphaToBegin()
    {
        temp_ = target;
        temp_.a = from;
        target = temp_;
    }

    public void resetAlphaToEnd()
    {
        temp_ = target;
        temp_.a = to;
        target = temp_;
    }
}

/// <summary>
/// Serializable so the transitionParams array can be edited in the Inspector.
/// </summary>
[Serializable]
public class TransitionParams
{
    public float duration;
    public float delay;
    public EaseType easing;
}
