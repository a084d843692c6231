/*
 * On Start, registers each panel with DialogsManager under the name at the same index, and can
 * hide the panels. dialogPanels needs at least as many entries as dialogNames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogInitializer : MonoBehaviour
{
    public string[] dialogNames;
    public GameObject[] dialogPanels;
    public bool hidePanels = true;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < dialogNames.Length; i++)
        {
            DialogsManager.RegisterDialog(dialogNames[i], dialogPanels[i]);

            if (hidePanels)
            {
                StartCoroutine(HidePanel(dialogPanels[i]));
            }
        }

    }

    IEnumerator HidePanel(GameObject panel)
    {
        // Hiding waits until the end of the frame, so every panel stays active for the rest of the
        // frame.
        yield return new WaitForEndOfFrame();
        panel.SetActive(false);
    }
}
