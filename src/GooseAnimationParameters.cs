/*
 * Names of the Animator parameters that Goose and Dragger set with SetFloat and SetBool, kept in
 * one place; each must match a parameter in the goose's animator controller for the call to take
 * effect.
 */
using UnityEngine;

public class GooseAnimationParameters
{
    public static string walkSpeed = "WalkSpeed";
    public static string sneakTrigger = "SneakTrigger";
    public static string wingsAmount = "WingsAmount";
    public static string justShooed = "JustShooed";
    public static string justBeaked = "JustBeaked";
    public static string mouthOpenness = "MouthOpenness";
    public static string inWater = "InWater";
    public static string isDragging = "IsDragging";
    public static string dragVelX = "DragVelX";
    public static string dragVelZ = "DragVelZ";
    public static string runningness = "Runningness";
    public static string swimmingness = "Swimmingness";
    public static string wingsBool = "WingsBool";
}
