/*
 * An exception type that adds no members of its own to Exception.
 */
using System;

namespace Frame.Balance
{
	public class BalanceLoadException : Exception
	{
	}
}
