// Stand-in for the unified backend client models: AccountModel (named by a using alias; no member of it is used).
namespace RALTERO.Unified.v1.Models
{
    public class AccountModel
    {
    }
}
