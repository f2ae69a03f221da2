/*
 * Extension returning the vector with y zeroed; Vector3 is passed by value, so the caller's vector
 * is unchanged.
 */
using UnityEngine;

public static class Lateral
{
    public static Vector3 LateralVector(this Vector3 vector)
    {
        vector.y = 0;
        return vector;
    }
}
