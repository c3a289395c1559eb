// Replacement for Radical, a community helper library (outside code): switching a transform's direct
// children on and off, and gathering components from a whole hierarchy, inactive parts too.
using UnityEngine;

public static class Radical
{
    public static void ActivateChildren(Transform parent)
    {
        foreach (Transform child in parent) child.gameObject.SetActive(true);
    }

    public static void DeactivateChildren(Transform parent)
    {
        foreach (Transform child in parent) child.gameObject.SetActive(false);
    }

    public static T[] GetAllComponentsInChildren<T>(this Transform parent)
    {
        return parent.GetComponentsInChildren<T>(true);
    }
}
