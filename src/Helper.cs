using UnityEngine;

public static class Helper
{
    /// <summary>
    /// The first object of that name at any depth below parent, or null.
    /// </summary>
    public static GameObject FindChild(GameObject parent, string name)
    {
        foreach (Transform child in parent.transform)
        {
            if (child.name == name)
                return child.gameObject;
            GameObject found = FindChild(child.gameObject, name);
            if (found != null)
                return found;
        }
        return null;
    }
}
