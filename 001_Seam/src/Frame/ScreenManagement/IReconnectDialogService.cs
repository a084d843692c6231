using System;

namespace Frame.ScreenManagement
{
    public partial interface IReconnectDialogService
    {
    }
}
