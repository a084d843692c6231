/*
 * A list of strings that adds only a parameterless constructor.
 */
using Seam.SDK.users.Model;
using System;
using System.Collections.Generic;

namespace Seam.SDK.users.Model
{
	public class IdsModel : List<String>
	{
		public IdsModel()
		{ }
	}
}
