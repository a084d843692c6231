/*
 * Debug buttons for a gift key typed into the panel. Claim redeems the key and then reloads a
 * balance. Clean asks the gift service to clear the key's assignment for the current user id.
 */
using System.ComponentModel;
using Frame.Authentication;
using Frame.Balance;
using Frame.Debugger;
using UnityEngine;
using Raltero.Modules.Gift;

public class GiftSROptions : SROptions 
{
    private static readonly GiftSROptions instance = new GiftSROptions();

    [RuntimeInitializeOnLoadMethod]
    private static void RegisterOptions()
    {
        SRDebug.Instance.AddOptionContainer(instance);
    }

	[Category("Gift")]
	[DisplayName("Gift Key")]
    [Sort(1)]
	public string GiftKey { get; set; }

	[Category("Gift")]
    [DisplayName("Claim Gift")]
    [Sort(2)]
    public void Claim()
	{
        IGiftService gift = SRFrameUtil.GetContainer().Resolve<IGiftService>();
        IBalanceService balanceService = SRFrameUtil.GetContainer().Resolve<IBalanceService>();

        gift.Redeem(GiftKey, (deeplinkGiftDTO) =>
        {
            // The redeemed gift's Type selects which balance is reloaded.
            balanceService.LoadBalanceAsync(deeplinkGiftDTO.Type);
        });
    }
    
    [Category("Gift")]
    [DisplayName("Clean Gift")]
    [Sort(3)]
    public void Clean()
	{
	    IUserService user = SRFrameUtil.GetContainer().Resolve<IUserService>();
        IGiftService gift = SRFrameUtil.GetContainer().Resolve<IGiftService>();

        // The id is read through UserModel.User, so a user must already be loaded.
        gift.CleanAssignTest(GiftKey, user.UserModel.User.Id);
    }
}
