/*
 * Holds a mutable pair of integer X and Y coordinates.
 */
using UnityEngine;

public class Point
{
    public int X;
    public int Y;

    public Point(int x, int y)
    {
        X = x;
        Y = y;
    }
}
