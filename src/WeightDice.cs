/*
 * Picks items at random with chance proportional to their weights. Each face pairs an item with a
 * weight, and every weight change recomputes the cached total. Cast draws a number in the range
 * from 0 to total and walks the faces in insertion order, taking the one whose cumulative range
 * contains it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 权重骰子
/// </summary>
public class WeightDice<T>
{


    public class DiceFace
    {
        public T obj;
        public float weight;
        public DiceFace(T o, float w)
        {
            obj = o;
            weight = w;
        }
    }

    float total;
    List<DiceFace> faces = new List<DiceFace>();

    public void Add(T obj, float weight)
    {
        this[obj] = weight;
    }

    /// <summary>
    /// Setting an item already present replaces its weight rather than adding a second face; the
    /// total is then re-summed over all faces.
    /// </summary>
    public float this[T item]
    {
        set
        {
            var face = GetFace(item);
            if (face != null)
            {
                face.weight = value;
            }
            else
            {
                faces.Add(new DiceFace(item, value));
            }
            total = 0;
            foreach (DiceFace item2 in faces)
            {
                total += item2.weight;
            }
        }
        get
        {
            // An item with no face reads as weight 0.
            var face = GetFace(item);
            if (face != null)
            {
                return face.weight;
            }
            else
            {
                return 0;
            }
        }
    }

    public T Cast()
    {
        // Example: A weighs 1 and B weighs 3, so total is 4. A draw of 0.5 falls in [0,1) and
        // gives A; 2.0 falls in [1,4) and gives B. A face with weight 0 has an empty range and is
        // never picked. With no faces, default(T) is returned.
        var cast = UnityEngine.Random.Range(0, total);
        float lowerBound = 0;
        foreach (var item in faces)
        {
            var upperBound = lowerBound + item.weight;
            if (cast >= lowerBound && cast < upperBound)
            {
                return item.obj;
            }
            lowerBound = upperBound;
        }
        return default(T);
    }


    public bool Contains(T obj)
    {
        foreach (var item in faces)
        {
            // The static Equals handles null items without throwing.
            if (Equals(item.obj, obj))
            {
                return true;
            }
        }
        return false;
    }


    DiceFace GetFace(T obj)
    {
        foreach (DiceFace item in faces)
        {
            if (Equals(item.obj, obj))
            {
                return item;
            }
        }
        return null;
    }

    public void Clear()
    {
        faces.Clear();
    }

}
