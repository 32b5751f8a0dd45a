using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Extension helpers used across the game. First/Last and Remove(List) are here because some
/// callers have no System.Linq.
/// </summary>
public static class CommonExtensions
{
    #region Vectors and colours
    public static Color ChangeA(this Color c, float a)
    {
        c.a = a;
        return c;
    }

    public static Vector2 ChangeX(this Vector2 v, float x)
    {
        v.x = x;
        return v;
    }

    public static Vector3 ChangeX(this Vector3 v, float x)
    {
        v.x = x;
        return v;
    }

    public static Vector3 ChangeY(this Vector3 v, float y)
    {
        v.y = y;
        return v;
    }

    public static Vector3 ChangeZ(this Vector3 v, float z)
    {
        v.z = z;
        return v;
    }

    public static Vector3 AddZ(this Vector3 v, float z)
    {
        v.z += z;
        return v;
    }

    /// <summary>
    /// Component-wise product.
    /// </summary>
    public static Vector3 Multiply(this Vector3 a, Vector3 b)
    {
        return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public static Vector3 MultiplyX(this Vector3 v, float x)
    {
        v.x *= x;
        return v;
    }

    public static Vector3 MultiplyY(this Vector3 v, float y)
    {
        v.y *= y;
        return v;
    }
    #endregion

    #region Swipe directions
    public static SwipeDirection Opposite(this SwipeDirection d)
    {
        switch (d)
        {
            case SwipeDirection.Up: return SwipeDirection.Down;
            case SwipeDirection.Down: return SwipeDirection.Up;
            case SwipeDirection.Left: return SwipeDirection.Right;
            case SwipeDirection.Right: return SwipeDirection.Left;
            default: return SwipeDirection.None;
        }
    }

    /// <summary>
    /// Turns 90 degrees clockwise: Up becomes Right.
    /// </summary>
    public static SwipeDirection FlipMin90Deg(this SwipeDirection d)
    {
        switch (d)
        {
            case SwipeDirection.Up: return SwipeDirection.Right;
            case SwipeDirection.Right: return SwipeDirection.Down;
            case SwipeDirection.Down: return SwipeDirection.Left;
            case SwipeDirection.Left: return SwipeDirection.Up;
            default: return SwipeDirection.None;
        }
    }

    /// <summary>
    /// Turns 90 degrees counter-clockwise: Up becomes Left.
    /// </summary>
    public static SwipeDirection FlipPluz90Deg(this SwipeDirection d)
    {
        switch (d)
        {
            case SwipeDirection.Up: return SwipeDirection.Left;
            case SwipeDirection.Left: return SwipeDirection.Down;
            case SwipeDirection.Down: return SwipeDirection.Right;
            case SwipeDirection.Right: return SwipeDirection.Up;
            default: return SwipeDirection.None;
        }
    }
    #endregion

    #region Collections
    public static T First<T>(this List<T> l)
    {
        return l[0];
    }

    public static T Last<T>(this List<T> l)
    {
        return l[l.Count - 1];
    }

    /// <summary>
    /// Removes every element of items from l.
    /// </summary>
    public static void Remove<T>(this List<T> l, List<T> items)
    {
        foreach (T item in items)
        {
            l.Remove(item);
        }
    }

    /// <summary>
    /// The elements from center - range to center + range, cut to the list's bounds.
    /// </summary>
    public static List<T> GetObjectsInRange<T>(this List<T> l, int center, int range)
    {
        int from = Math.Max(0, center - range);
        int to = Math.Min(l.Count - 1, center + range);
        List<T> result = new List<T>();
        for (int i = from; i <= to; i++)
        {
            result.Add(l[i]);
        }
        return result;
    }

    /// <summary>
    /// Uses UnityEngine.Random, so the engine's seed decides the pick.
    /// </summary>
    public static T RandomElement<T>(this IList<T> l)
    {
        return l[UnityEngine.Random.Range(0, l.Count)];
    }

    public static T RandomElement<T>(this IList<T> l, System.Random r)
    {
        return l[r.Next(0, l.Count)];
    }

    /// <summary>
    /// Picks one element with chance proportional to its probability; the weights need not sum
    /// to 100. Throws on an empty list.
    /// </summary>
    public static T RandomWithProbability<T>(this List<ObjectWithProbability<T>> l)
    {
        if (l.Count == 0)
        {
            throw new InvalidOperationException("Nothing to choose from");
        }

        float total = 0f;
        foreach (ObjectWithProbability<T> o in l)
        {
            total += o.probability;
        }

        float roll = UnityEngine.Random.Range(0f, total);
        float sum = 0f;
        foreach (ObjectWithProbability<T> o in l)
        {
            sum += o.probability;
            if (roll < sum)
            {
                return o.targetObject;
            }
        }
        // Reached only when the roll equals the total (Random.Range includes its upper bound).
        return l[l.Count - 1].targetObject;
    }

    /// <summary>
    /// Parses "value-weight;value-weight;" (with the given separators) into weighted values,
    /// e.g. Split&lt;bool, int&gt;("true-30;false-70", ';', '-'). Empty entries are skipped; a bad
    /// entry throws.
    /// </summary>
    public static List<ObjectWithProbability<T1>> Split<T1, T2>(string s, char entrySeparator, char valueSeparator)
    {
        List<ObjectWithProbability<T1>> result = new List<ObjectWithProbability<T1>>();
        foreach (string entry in s.Split(entrySeparator))
        {
            if (entry.Trim().Length == 0)
            {
                continue;
            }
            string[] parts = entry.Split(valueSeparator);
            T1 value = ParseValue<T1>(parts[0]);
            T2 weight = ParseValue<T2>(parts[1]);
            result.Add(new ObjectWithProbability<T1>(value, Convert.ToSingle(weight, CultureInfo.InvariantCulture)));
        }
        return result;
    }

    static T ParseValue<T>(string s)
    {
        s = s.Trim();
        if (typeof(T).IsEnum)
        {
            return (T)Enum.Parse(typeof(T), s, true);
        }
        return (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
    }

    public static void SetActive(this IEnumerable<GameObject> gos, bool v)
    {
        foreach (GameObject go in gos)
        {
            go.SetActive(v);
        }
    }
    #endregion

    #region Other
    /// <summary>
    /// Shows or hides a group entirely: alpha, interaction and raycasts together.
    /// </summary>
    public static void SetVisible(this CanvasGroup g, bool v)
    {
        g.alpha = v ? 1f : 0f;
        g.interactable = v;
        g.blocksRaycasts = v;
    }

    /// <summary>
    /// Date text in the fixed culture of CommonGetters, so it parses back the same on any device
    /// with that culture. Seconds are the finest unit kept.
    /// </summary>
    public static string IndependentFormat(this DateTime d)
    {
        return d.ToString(CommonGetters.IndependentCultureInfo);
    }
    #endregion
}
