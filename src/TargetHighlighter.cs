/*
 * Shows one instantiated marker over the beak handle or peck switch requested this frame. Callers
 * must call RequestHere before each Update to keep it shown. Update moves the marker, plays a show
 * or hide sound when visibility changes, and then clears the request. A frame with no request
 * therefore hides the marker.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public class TargetHighlighter
{
    public bool active;

    GameObject gameObject;

    public Goose goose;

    BeakHandle targetHandle;
    PeckSwitch targetSwitch;
    TargetType requested;

    public TargetHighlighter(Goose useThisGoose)
    {
        goose = useThisGoose;
        gameObject = UnityEngine.Object.Instantiate(goose.targetHighlightPrefab);
    }

    public void RequestHere(BeakHandle handle)
    {
        targetHandle = handle;
        requested = TargetType.beakHandle;
    }
    public void RequestHere(PeckSwitch peckSwitch)
    {
        targetSwitch = peckSwitch;
        requested = TargetType.peckSwitch;
    }
    public void Hide()
    {
        // Hides without a sound, and skips the call if the marker object is gone.
        if (active && gameObject)
        {
            gameObject.SetActive(false);
            active = false;
        }
    }
    public void Update()
    {
        if (requested == TargetType.beakHandle)
        {
            // Some props ask to be marked at their render center rather than at the handle.
            if (targetHandle.prop.highlightFromCenter)
            {
                gameObject.transform.position = targetHandle.prop.GetRenderCenter();
            }
            else
            {
                gameObject.transform.position = targetHandle.transform.position;
            }
        }
        else if (requested == TargetType.peckSwitch)
        {
            gameObject.transform.position = targetSwitch.transform.position;
        }

        if (requested == TargetType.none && active)
        {
            gameObject.SetActive(false);
            goose.gooseSounds.PlayTargetHideSound(gameObject.transform);
            active = false;
        }
        else if (requested != TargetType.none && !active)
        {
            gameObject.SetActive(true);
            goose.gooseSounds.PlayTargetShowSound(gameObject.transform);
            active = true;
        }

        // Cleared so the next frame starts with no request.
        requested = TargetType.none;
    }

    enum TargetType
    {
        none,
        beakHandle,
        peckSwitch
    }
}
