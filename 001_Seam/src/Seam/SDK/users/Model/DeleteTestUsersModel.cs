/*
 * A string-keyed dictionary of objects that adds only a parameterless constructor.
 */
using Seam.SDK.users.Model;
using System.Collections.Generic;

namespace Seam.SDK.users.Model
{
	public class DeleteTestUsersModel : Dictionary<string, object>
	{
		public DeleteTestUsersModel()
		{ }
	}
}
