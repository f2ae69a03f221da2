/*
 * Turns flap input into wing animation. Each Update reads the flap axis or a toggled latch and
 * advances a normalized furl time by one of three modes. A curve maps that time onto the weights
 * of the two flapping layers. The input is also smoothed into a wings-out amount that sets the
 * animator's wings bool and float. Initialize must be called first, and layer indices are fetched
 * on the first Update that runs.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class GooseWings
{
    /// <summary>
    /// Linear moves the furl time at fixed rates, and Damped eases it toward 0 or 1. FromAnimation
    /// reads it back from whichever furl clip the animator is playing.
    /// </summary>
    public enum FurlMode
    {
        Linear = 0,
        Damped = 1,
        FromAnimation = 2
    }

    Goose goose;

    float wingsOutAmount;
    float wingsOutVelocity;
    [HideInInspector]
    public bool isFlapping;
    public bool buttonIsToggledOn;

    [Header("Tunings")]
    public float furlOutSpeed;
    public float furlInSpeed;

    public float normalizedFurlTime;
    public AnimationCurve flapLayerCurve;

    public FurlMode furlMode;
    public float smoothTime;
    float dampVel;

    public const string flapLayerName = "SyncedFlapping";
    public const string dragFlapLayerName = "SyncedDragFlapping";
    public const string furlClipName = "Furl";
    public const string furlLayerName = "Furl";
    public const string furlOutClipName = "FurlOutFinal";
    public const string furlFullClipName = "FurlFull";
    public const string furlInClipName = "FurlInFinal";
    int flapLayerIndex;
    int dragFlapLayerIndex;
    int furlLayerIndex;

    public void Initialize(Goose goose)
    {
        this.goose = goose;
    }
    public void Update()
    {
        // Frames with no elapsed time change neither the toggle nor any smoothing.
        if (Time.deltaTime <= 0)
            return;

        // A flap layer index of 0 means the indices have not been fetched yet, so all three are
        // fetched together.
        if (flapLayerIndex == 0) // laziness
        {
            flapLayerIndex = goose.gooseEngine.GetLayerIndex(flapLayerName);
            dragFlapLayerIndex = goose.gooseEngine.GetLayerIndex(dragFlapLayerName);
            furlLayerIndex = goose.gooseEngine.GetLayerIndex(furlLayerName);
        }

        float input = goose.player.GetAxis(GooseInput.FLAP);

        // In toggle mode each press flips the latch, and a latched flap forces full input. Leaving
        // toggle mode clears the latch.
        if (SettingsWardrobe.FlapIsToggled)
        {
            if (goose.player.GetButtonDown(GooseInput.FLAP))
            {
                buttonIsToggledOn = !buttonIsToggledOn;
            }

            if (buttonIsToggledOn)
                input = 1;
        }
        else
        {
            buttonIsToggledOn = false;
        }

        float curveT;

        if (furlMode == FurlMode.Linear)
        {

            if (input > 0.1f)
            {
                // Both speeds are added, so furlInSpeed must be negative for the wings to fold
                // back. With deltaTime 0.02 and furlOutSpeed 5, the time rises 0.1 per frame and
                // reaches 1 in ten frames.
                normalizedFurlTime += Time.deltaTime * furlOutSpeed;
            }
            else
            {
                normalizedFurlTime += Time.deltaTime * furlInSpeed;
            }

            normalizedFurlTime = Mathf.Clamp(normalizedFurlTime, 0, 1);

            // The furl clip is held at the computed time rather than played forward.
            goose.gooseEngine.Play(furlClipName, furlLayerIndex, normalizedFurlTime);
        }
        else if (furlMode == FurlMode.Damped)
        {
            float targetT;
            if (input > 0.1f)
            {
                targetT = 1;
            }
            else
            {
                targetT = 0;
            }

            normalizedFurlTime = Mathf.SmoothDamp(normalizedFurlTime, targetT, ref dampVel, smoothTime);
            goose.gooseEngine.Play(furlClipName, furlLayerIndex, normalizedFurlTime);
        }
        else if (furlMode == FurlMode.FromAnimation)
        {
            // Any furl-layer state other than the three named clips leaves the time at 0. The
            // FurlIn clip counts backwards, so normalizedTime 0.3 gives 0.7.
            normalizedFurlTime = 0;

            AnimatorStateInfo stateInfo = goose.gooseEngine.GetCurrentAnimatorStateInfo(furlLayerIndex);

            if (stateInfo.IsName(furlOutClipName))
            {
                normalizedFurlTime = stateInfo.normalizedTime;
            }
            else if (stateInfo.IsName(furlInClipName))
            {
                normalizedFurlTime = 1 - stateInfo.normalizedTime;
            }
            else if (stateInfo.IsName(furlFullClipName))
            {
                normalizedFurlTime = 1;
            }

            normalizedFurlTime = Mathf.Clamp(normalizedFurlTime, 0, 1);
        }

        // Both flapping layers get the same curve value, so they fade together.
        curveT = flapLayerCurve.Evaluate(normalizedFurlTime);
        goose.gooseEngine.SetLayerWeight(flapLayerIndex, curveT);
        goose.gooseEngine.SetLayerWeight(dragFlapLayerIndex, curveT);

        // Raw input is smoothed over 0.1 seconds. The wings count as flapping once this value
        // passes 0.1.
        wingsOutAmount = Mathf.SmoothDamp(wingsOutAmount, input, ref wingsOutVelocity, 0.1f);

        if (wingsOutAmount > 0.1f)
        {
            isFlapping = true;
            goose.gooseEngine.SetBool(GooseAnimationParameters.wingsBool, true);
        }
        else
        {
            isFlapping = false;
            goose.gooseEngine.SetBool(GooseAnimationParameters.wingsBool, false);
        }
        goose.gooseEngine.SetFloat(GooseAnimationParameters.wingsAmount, wingsOutAmount);
    }
}
