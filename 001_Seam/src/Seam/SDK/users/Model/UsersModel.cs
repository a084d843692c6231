/*
 * A list of UserModel entries that adds only a parameterless constructor.
 */
using Seam.SDK.users.Model;
using System.Collections.Generic;

namespace Seam.SDK.users.Model
{
    public class UsersModel : List<Seam.SDK.users.Model.UserModel>
    {
        public UsersModel()
        { }
    }
}
