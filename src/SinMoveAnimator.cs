/*
 * Produces a value that follows sin(180° × progress): it rises from 0 to 1 at half the duration
 * and falls back to 0 at the end. It works by rotating the up vector about the negative z axis and
 * reading its x component. startAnimation sets the time window and notifies the listener, and
 * update must be called each frame to advance the rotation and fire events. getValue returns the
 * current x, or currentAnimPos once the animation has finished.
 */
using UnityEngine;

public class SinMoveAnimator
{
    public float currentAnimPos = 1f;
    public AnimatorListener listener;
    private Vector3 vector;
    private float startTime;
    private float finishTime;
    private float duration;
    private bool eventBrodcasted;
    private bool finishBroadcasted;

    private Vector3 rotated;

    private Vector3 rotationAxis = new Vector3(0, 0, -1f);

    /// <summary>
    /// The defaults run the full curve, from progress 0 to 1.
    /// </summary>
    public void startAnimation(float duration, AnimatorListener listener)
    {
        startAnimation(duration, 0f, listener);
    }

    public void startAnimation(float duration, float startPos, AnimatorListener listener)
    {
        startAnimation(duration, startPos, 1f, listener);
    }

    public void startAnimation(float duration, float startPos, float finishPos, AnimatorListener listener)
    {
        vector = new Vector3(0, 1, 0);
        rotated = vector;
        // Moving startTime back by startPos*duration lets the curve begin part way; with duration
        // 2 and startPos 0.5 it begins at the peak.
        startTime = Time.time - startPos*duration;
        // finishPos is a fraction of duration measured from the shifted startTime, so with
        // startPos 0.5 and finishPos 1 only one more second runs.
        finishTime = startTime + duration*finishPos;
        this.duration = duration;
        eventBrodcasted = false;
        this.listener = listener;
        finishBroadcasted = false;
        if (listener != null)
        {
            listener.onStart();
        }
    }

    public void update()
    {
        // After finishTime, onFinish fires only once and the rotation stops updating.
        if (Time.time > finishTime)
        {
            if (!finishBroadcasted)
            {
                finishBroadcasted = true;
                if (listener != null)
                {
                    listener.onFinish();
                }
            }
            return;
        }
        var passed = (Time.time - startTime)/duration;
        // The rotated x equals sin(angle), so passed 0.25 gives an angle of 45 and a value of
        // about 0.71.
        var angle = 2f*90*passed;
        // The "hided" event fires once, as the curve passes its peak at half the duration.
        if (angle > 90 && !eventBrodcasted)
        {
            eventBrodcasted = true;
            broadcastEvent();
        }
        var q = Quaternion.AngleAxis(angle, rotationAxis);
        rotated = q* vector;
    }

    private void broadcastEvent()
    {
        if (listener != null)
        {
            listener.onEvent("hided");
        }
    }

    public float getValue()
    {
        if (Time.time>finishTime)
        {
            // Once finished, this returns currentAnimPos (1 by default) instead of the curve's
            // last value.
            return currentAnimPos;
        }
        return rotated.x;
    }

    public interface AnimatorListener
    {
        void onEvent(string eventName);
        void onStart();
        void onFinish();
    }
}
