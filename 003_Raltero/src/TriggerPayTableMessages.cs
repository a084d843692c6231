/*
 * Lets a UI button toggle the paytable through the executor and labels it "Show PayTables" or
 * "Hide PayTables". A click writes the label right after toggling, while show and close requests
 * from the paytable presenter rewrite it from the executor's IsShowing.
 */
using Raltero.Slots.GameFeatures.Paytable;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class TriggerPayTableMessages : MonoBehaviour
{
    public Text textField;

    private IPaytableExecutor payTableExecutor;
    private IPaytablePM payTablePM;
    /// <summary>
    /// The verb fills the placeholder, e.g. "Hide" gives "Hide PayTables".
    /// </summary>
    private readonly string messageFormat = "{0} PayTables";
    private readonly string showMessage = "Show";
    private readonly string hideMessage = "Hide";

    [Inject]
    public void Init(IPaytableExecutor payTableExecutor, IPaytablePM payTablePM)
    {
        this.payTableExecutor = payTableExecutor;
        payTablePM.OnShowPaytableRequested += OnShowPayTable;
        payTablePM.OnClosePaytableRequested += OnClosePayTable;
        // The label starts as "Show PayTables" whatever the executor's state is at injection.
        textField.text = FormatPayTablesMessage(showMessage);
    }

    public void ToggleShowHidePayTable()
    {
        // Both branches call the same ToggleVisibility; IsShowing, read before it, only picks the
        // label written afterwards.
        if (!payTableExecutor.IsShowing)
        {
            TriggerShowPayTable();
        }
        else
        {
            TriggerHidePayTable();
        }
    }

    private void TriggerShowPayTable()
    {
        payTableExecutor.ToggleVisibility();
        textField.text = FormatPayTablesMessage(hideMessage);
    }

    private void TriggerHidePayTable()
    {
        payTableExecutor.ToggleVisibility();
        textField.text = FormatPayTablesMessage(showMessage);
    }

    private void OnShowPayTable()
    {
        UpdateTextField();
    }

    private void OnClosePayTable()
    {
        UpdateTextField();
    }

    private string FormatPayTablesMessage(string message)
    {
        return string.Format(messageFormat, message);
    }

    private void UpdateTextField()
    {
        textField.text = payTableExecutor.IsShowing
            ? FormatPayTablesMessage(showMessage)
            : FormatPayTablesMessage(hideMessage);
    }
}
