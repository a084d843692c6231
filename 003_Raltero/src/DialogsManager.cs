/*
 * Scene-wide map from a dialog id to its panel GameObject, reached through static methods on the
 * singleton instance. Registering an id twice throws because it uses Dictionary.Add. GetDialog
 * returns null for an unknown id, so calling ShowDialog or HideDialog with that id throws
 * NullReferenceException.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogsManager : SceneSingleton<DialogsManager>
{
    Dictionary<string, GameObject> _dialogs = new Dictionary<string, GameObject>();

    public static void RegisterDialog(string id, GameObject dialog)
    {
        Instance._dialogs.Add(id, dialog);
    }

    public static void RemoveDialog(string id)
    {
        Instance._dialogs.Remove(id);
    }

    public static GameObject GetDialog(string id)
    {
        GameObject dialog = null;
        Instance._dialogs.TryGetValue(id, out dialog);
        return dialog;
    }

    public static void ShowDialog(string id)
    {
        GetDialog(id).SetActive(true);
    }

    public static void HideDialog(string id)
    {
        GetDialog(id).SetActive(false);
    }
}
