using UnityEngine;

/// <summary>
/// Barycentric weights of p in the triangle a, b, c: u for a, v for b, w for c, summing to 1. A
/// weight below 0 or above 1 means p is outside.
/// </summary>
public struct Barycentric
{
    public float u;
    public float v;
    public float w;

    public Barycentric(Vector2 a, Vector2 b, Vector2 c, Vector2 p)
    {
        float abx = b.x - a.x, aby = b.y - a.y;
        float acx = c.x - a.x, acy = c.y - a.y;
        float apx = p.x - a.x, apy = p.y - a.y;
        float d00 = abx * abx + aby * aby;
        float d01 = abx * acx + aby * acy;
        float d11 = acx * acx + acy * acy;
        float d20 = apx * abx + apy * aby;
        float d21 = apx * acx + apy * acy;
        float denominator = d00 * d11 - d01 * d01;
        v = (d11 * d20 - d01 * d21) / denominator;
        w = (d00 * d21 - d01 * d20) / denominator;
        u = 1f - v - w;
    }

    public Vector3 Interpolate(Vector3 a, Vector3 b, Vector3 c)
    {
        return a * u + b * v + c * w;
    }
}
