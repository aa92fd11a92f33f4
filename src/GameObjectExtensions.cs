using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// Searches self and all descendants depth-first, self first, and returns the first object
    /// whose name matches, or null if none does. With includeInactive false, inactive subtrees are
    /// not searched.
    /// </summary>
    public static GameObject FindDeep(this GameObject self, string name, bool includeInactive)
    {
        foreach (Transform child in self.GetComponentsInChildren<Transform>(includeInactive))
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
        }
        return null;
    }

    public static GameObject FindDeep(this Component self, string name, bool includeInactive)
    {
        return self.gameObject.FindDeep(name, includeInactive);
    }

    /// <summary>
    /// Returns null when the object has a plain Transform and not a RectTransform.
    /// </summary>
    public static RectTransform GetRectTransform(this GameObject self)
    {
        return self.transform as RectTransform;
    }
}
