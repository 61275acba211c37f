/*
 * Scene extension methods that search every root object's hierarchy for components of type T.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Linq;

public static class SceneHelper
{
    /// <summary>
    /// Returns the first match, searching each root's whole subtree before the next root; with no
    /// match, component is default and the result false.
    /// </summary>
    public static bool GetComponentSingle<T>(this Scene s, out T component)
    {
        foreach (var rootObject in s.GetRootGameObjects())
        {
            component = rootObject.GetComponentInChildren<T>();
            if (component != null)
            {
                return true;
            }
        }
        component = default(T);
        return false;
    }

    /// <summary>
    /// list is always a new list, even when the result is false because nothing matched.
    /// </summary>
    public static bool GetComponents<T>(this Scene s, out List<T> list)
    {
        list = new List<T>();
        foreach (var rootObject in s.GetRootGameObjects())
            list.AddRange(rootObject.GetComponentsInChildren<T>().ToList());

        if (list.Count > 0)
            return true;

        return false;
    }
}
