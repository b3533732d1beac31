/*
 * Geometry helpers for Unity Rects: the gap between two rectangles and their bounding box.
 * Distance gives 0 when the rects overlap on both axes, the straight gap when they overlap on one
 * axis, and otherwise the distance between their nearest corners.
 */
using System;
using UnityEngine;

public static class RectTools
{
    public static float Distance(Rect a, Rect b)
    {
        // Overlap tests are strict, so rects that only touch count as not overlapping, yet still
        // give a gap of 0 below.
        if (a.x < b.xMax && b.x < a.xMax) // X axis overlap
        {
            if (a.y < b.yMax && b.y < a.yMax) return 0; // Y axis overlap too
            if (a.y > b.y) return a.y - b.yMax;
            return b.y - a.yMax;
        }
        else // no X axis overlap
        {
            if (a.y < b.yMax && b.y < a.yMax) // Y axis overlap
            {
                if (a.x > b.x) return a.x - b.xMax;
                return b.x - a.xMax;
            }
            else // no Y overlap, no X overlap
            {
                if (a.x > b.x) // a is right
                {
                    if (a.y > b.y) // a is up
                    {
                        // Example: a at (5,5) and b spanning (0,0) to (2,1) give corners (5,5) and
                        // (2,1), distance 5.
                        return Distance(a.x, a.y, b.xMax, b.yMax);
                    }
                    // b is up
                    return Distance(a.x, a.yMax, b.xMax, b.y);
                }
                // b is right
                if (a.y > b.y) // a is up
                {
                    return Distance(a.xMax, a.y, b.x, b.yMax);
                }
                // b is up
                return Distance(a.xMax, a.yMax, b.x, b.y);
            }
        }
    }

    public static float Distance(float x1, float y1, float x2, float y2)
    {
        return (float)Math.Sqrt(Math.Pow(x1 - x2, 2) + Math.Pow(y1 - y2, 2));
    }

    /// <summary>
    /// Smallest rect holding both, taking min x and y and max right and top edges; assumes
    /// non-negative sizes.
    /// </summary>
    public static Rect CombineWith(this Rect rect1, Rect rect2)
    {
        Rect result = new Rect();
        if (rect1.x < rect2.x)
            result.x = rect1.x;
        else
            result.x = rect2.x;

        if (rect1.y < rect2.y)
            result.y = rect1.y;
        else
            result.y = rect2.y;

        if ((rect1.x+rect1.width) > (rect2.x+rect2.width))
            result.width = ((rect1.x+rect1.width) - result.x);
        else
            result.width = ((rect2.x + rect2.width) - result.x);

        if ((rect1.y + rect1.height) > (rect2.y + rect2.height))
            result.height = ((rect1.y + rect1.height) - result.y);
        else
            result.height = ((rect2.y + rect2.height) - result.y);
        return result;
    }
}
