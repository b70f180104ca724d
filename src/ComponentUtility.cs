/*
 * Copies a component's fields by reflection, either onto a newly added component of the same
 * runtime type or onto an existing component. Only what GetFields returns, which is public fields,
 * is copied; properties and non-public fields keep their own values.
 */
using UnityEngine;
using System;
using System.Reflection;

public class ComponentUtility : MonoBehaviour
{
    public static T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        Type type = original.GetType();
        Component copy = destination.AddComponent(type);
        FieldInfo[] fields = type.GetFields();
        foreach (FieldInfo field in fields)
        {
            field.SetValue(copy, field.GetValue(original));
        }
        return copy as T;
    }

    public static void CopyComponentValue<T>(T original,T target) where T : Component
    {
        Type type = original.GetType();
        FieldInfo[] fields = type.GetFields();
        foreach (FieldInfo field in fields)
        {
            field.SetValue(target, field.GetValue(original));
        }
    }
}
