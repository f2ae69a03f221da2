/*
 * Static helper with DrawString, which takes text, a world position and an optional colour.
 */
using System;
using UnityEngine;

public class GizmoHelper
{
    private static GUIStyle newStyle = new GUIStyle();

    public static void DrawString(String text, Vector3 worldPos, Color? colour = null)
    {
    }
}
