/*
 * Draws the balance label and listens for the controller's two view events. UpdateBalanceView
 * writes a value at once. AnimateBalanceView starts a coroutine that waits, counts up toward the
 * target frame by frame, and then raises SyncBalance so the controller re-reads the model.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class BalanceView : MonoBehaviour
{
    [SerializeField]
    private UILabel balanceLabel;

    [SerializeField]
    private float tickStartDelay = 0.2f;

    private void Start()
    {
        EventManager.RegisterEvent(BalanceController.AnimateBalanceView, AnimateBalance, 0f);
        EventManager.RegisterEvent(BalanceController.UpdateBalanceView, UpdateBalance, 0f);
    }

    private void OnDestroy()
    {
        EventManager.RemoveEvent(BalanceController.AnimateBalanceView, AnimateBalance);
        EventManager.RemoveEvent(BalanceController.UpdateBalanceView, UpdateBalance);
    }

    private void UpdateBalance(object[] param)
    {
        // Event argument 0 must be a boxed long, or the cast throws.
        UpdateBalanceDirectly((long)param[0]);
    }

    private void AnimateBalance(object[] param)
    {
        // Arguments are the target value, then the starting value.
        StartCoroutine(TickWallet((long)param[0], (long)param[1]));
    }

    private void UpdateBalanceDirectly(long value)
    {
        // Formats with invariant thousands separators and no decimals, for example 1234567 shows
        // as "1,234,567".
        balanceLabel.text = value.ToString("n0", CultureInfo.InvariantCulture);
    }

    private IEnumerator TickWallet(long finalWinnings, long currentBalance)
    {
        yield return new WaitForSeconds(tickStartDelay);
        long difference = finalWinnings - currentBalance;
        // The division is on longs before the float cast, so a difference of 95 gives 3 per frame,
        // about 32 frames. Any difference below 30 gives 0, raised to 1 below.
        int countSpeed = Mathf.RoundToInt((float)(difference / 30));
        if (countSpeed < 1) countSpeed = 1;

        // The loop does not run when the target is not above the start.
        while (currentBalance < finalWinnings)
        {
            currentBalance += countSpeed;
            // Clamps the last step so the label never passes the target.
            if (currentBalance > finalWinnings) currentBalance = finalWinnings;
            UpdateBalanceDirectly(currentBalance);
            yield return new WaitForEndOfFrame();
        }

        UpdateBalanceDirectly(currentBalance);

        EventManager.TriggerEvent(BalanceController.SyncBalance);
    }
}
