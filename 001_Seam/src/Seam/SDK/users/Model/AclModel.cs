/*
 * A list of ProfileAttributeAclModel entries that adds only a parameterless constructor.
 */
using Seam.SDK.users.Model;
using System.Collections.Generic;

namespace Seam.SDK.users.Model
{
	public class AclModel : List<Seam.SDK.users.Model.ProfileAttributeAclModel>
	{
		public AclModel()
		{ }
	}
}
