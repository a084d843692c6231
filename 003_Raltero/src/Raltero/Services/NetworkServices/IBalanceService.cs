/*
 * Declares asynchronous balance load and update calls that report through optional callbacks and
 * default to the token balance type.
 */
namespace Raltero.Services.NetworkServices {
  public interface IBalanceService {
    void LoadBalanceAsync(System.Action<long, string> OnComplete = null, BalanceType balanceType = BalanceType.token);

    void UpdateBalanceAsync(long increment, string source = "", System.Action<long, BalanceType> OnComplete = null,
                            BalanceType balanceType = BalanceType.token);
  }
}
