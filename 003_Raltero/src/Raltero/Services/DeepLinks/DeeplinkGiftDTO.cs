/*
 * Plain holder with a nullable Amount, a Type string and an ErrorCode.
 */
using UnityEngine;
using System;

namespace Raltero.Services.DeepLinks
{
	public class DeeplinkGiftDTO 
	{
		public Nullable<int> Amount;
		public string Type;
		public int ErrorCode;
	}
}
