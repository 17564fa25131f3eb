/*
 * Integer grid coordinate with value equality, parsing from and printing to the form (X,Y), and
 * vector-style operators. Helpers cover the inclusive rectangle spanned by two corners given in
 * any order.
 */
using System.Linq;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;



[System.Serializable]
public class Point
{
    public int X;
    public int Y;

    public Point(int x, int y)
    {
        X = x;
        Y = y;
    }

    public static IEnumerable<Point> PointsBetween(Point p1, Point p2)
    {
        var minX = Mathf.Min(p1.X, p2.X);
        var maxX = Mathf.Max(p1.X, p2.X);
        var minY = Mathf.Min(p1.Y, p2.Y);
        var maxY = Mathf.Max(p1.Y, p2.Y);
        // Rows form the outer loop, so corners (2,1) and (0,2) yield
        // (0,1),(1,1),(2,1),(0,2),(1,2),(2,2). Both corners are included.
        for(int i = minY; i <= maxY; i++)
            for(int j = minX; j <= maxX; j++)
                yield return new Point(j, i);
    }

    /// <summary>
    /// Built from the coordinates, as Equals compares them, so equal points share a hash bucket.
    /// </summary>
    public override int GetHashCode()
    {
        return X * 31 + Y;
    }

    public static Point RandomInArea(Point p1, Point p2)
    {
        int minX = Mathf.Min(p1.X, p2.X);
        int maxX = Mathf.Max(p1.X, p2.X);
        int minY = Mathf.Min(p1.Y, p2.Y);
        int maxY = Mathf.Max(p1.Y, p2.Y);
        // The integer Range excludes its maximum, so the +1 keeps the far edge selectable.
        var x = UnityEngine.Random.Range(minX, maxX + 1);
        var y = UnityEngine.Random.Range(minY, maxY + 1);
        return new Point(x, y);
    }

    public override bool Equals(object obj)
    {
        if(obj == null)
            return false;

        Point p = obj as Point;
        if(p == null)
            return false;

        // Only Equals compares values. == is not overloaded and still compares references.
        return (p.X == X) && (p.Y == Y);
    }

    public override string ToString()
    {
        return String.Format("({0},{1})", X, Y);
    }

    public bool Between(Point p1, Point p2)
    {
        return BetweenX(p1, p2) && BetweenY(p1, p2);
    }

    public bool BetweenY(Point p1, Point p2)
    {
        int minY = Mathf.Min(p1.Y, p2.Y);
        int maxY = Mathf.Max(p1.Y, p2.Y);
        return (Y >= minY) && (Y <= maxY);
    }

    public bool BetweenX(Point p1, Point p2)
    {
        int minX = Mathf.Min(p1.X, p2.X);
        int maxX = Mathf.Max(p1.X, p2.X);
        return (X >= minX) && (X <= maxX);
    }

    public Point Add(int x, int y)
    {
        return new Point(X + x, Y + y);
    }

    public static Point Parse(string val)
    {
        // Each flag is true when its character is missing.
        var bracketOpen = val.IndexOf('(') == -1;
        var bracketClose = val.IndexOf(')') == -1;
        var comma = val.IndexOf(',') == -1;

        if(bracketOpen || bracketClose || comma)
            throw new FormatException("Argument must be like (X,Y)");

        // Trim strips brackets only at the ends, so "(3, 4)" becomes "3, 4", which int.Parse
        // accepts. Values after the second are ignored.
        val = val.Trim('(', ')');
        try
        {
            var arr = val.Split(',').Select(num => int.Parse(num)).ToArray();
            return new Point(arr[0], arr[1]);
        }
        catch(Exception)
        {
            // Any failed integer parse is reported as a FormatException.
            throw new FormatException("X and Y must be integers");
        }
    }

    public static Point operator -(Point p1, Point p2)
    {
        return new Point(p1.X - p2.X, p1.Y - p2.Y);
    }

    public static Point operator +(Point p1, Point p2)
    {
        return new Point(p1.X + p2.X, p1.Y + p2.Y);
    }

    /// <summary>
    /// Scales both coordinates: (1,-3) * 2 gives (2,-6).
    /// </summary>
    public static Point operator *(Point p, int n)
    {
        return new Point(p.X * n, p.Y * n);
    }

    public static Point operator !(Point p)
    {
        // Swaps the coordinates, mirroring the point across the X = Y diagonal.
        return new Point(p.Y, p.X);
    }
}
