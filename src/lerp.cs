/*
 * Subclasses set the value type through lerpValue, which for float, Vector2 and Vector3 is start +
 * (end - start) * rate. The empty subclasses only add new type names for the same float or Vector3
 * arithmetic. Every startLerp overload passes null for what it leaves out to the six-argument one,
 * and the caller then reads update once per frame.
 */
using System;
using UnityEngine;

/// <summary>
/// A value moved from startVar to endVar over a time, by Time.deltaTime on each update, along an
/// optional curve. onStart runs when the lerp starts and onEnd once when it reaches its end.
/// </summary>
public abstract class lerp<T> {
    public T startVar;
    public T endVar;
    public bool isLerping;
    private AnimationCurve curve;
    private float lerpTime;
    private float passedTime;
    private Action onEnd;

    public void startLerp(T start, T end, float time) {
        startLerp(start, end, null, time, null, null);
    }

    public void startLerp(T start, T end, AnimationCurve curve, float time) {
        startLerp(start, end, curve, time, null, null);
    }

    public void startLerp(T start, T end, float time, Action onStart, Action onEnd) {
        startLerp(start, end, null, time, onStart, onEnd);
    }

    public void startLerp(T start, T end, AnimationCurve curve, float time, Action onStart, Action onEnd) {
        startVar = start;
        endVar = end;
        this.curve = curve;
        lerpTime = time;
        passedTime = 0;
        this.onEnd = onEnd;
        isLerping = true;
        if (onStart != null) {
            onStart();
        }
    }

    public T update() {
        // Time is added before the rate is read, so the first update after startLerp already
        // returns a value one frame along.
        passedTime += Time.deltaTime;
        // A lerpTime of zero or less jumps straight to rate 1. Example: a time of 2 with frames of
        // 0.5 s gives rates 0.25, 0.5, 0.75 and then 1.
        float rate = lerpTime > 0 ? Mathf.Clamp01(passedTime / lerpTime) : 1f;
        T value = lerpValue(startVar, endVar, curve != null ? curve.Evaluate(rate) : rate);
        // onEnd runs only on the first update that reaches rate 1, because isLerping is cleared
        // then; later updates keep returning the rate-1 value.
        if (isLerping && rate >= 1f) {
            isLerping = false;
            if (onEnd != null) {
                onEnd();
            }
        }
        return value;
    }

    protected abstract T lerpValue(T start, T end, float rate);
}

public class FloatLerp : lerp<float> {
    protected override float lerpValue(float start, float end, float rate) {
        return start + (end - start) * rate;
    }
}

public class InitializeFallDownFloatLerp : FloatLerp {
}

public class canelSelectLerp : FloatLerp {
}

public class vector3Lerp : lerp<Vector2> {
    protected override Vector2 lerpValue(Vector2 start, Vector2 end, float rate) {
        return start + (end - start) * rate;
    }
}

public class testVector3Lerp : lerp<Vector3> {
    protected override Vector3 lerpValue(Vector3 start, Vector3 end, float rate) {
        return start + (end - start) * rate;
    }
}

public class dropDownChessLerp : testVector3Lerp {
}

public class dropDownRightChessLerp : testVector3Lerp {
}
