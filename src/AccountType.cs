/*
 * Integer account-type codes returned by GetAccountType; None is a readonly -1, not a const.
 */
using System;

[Serializable()]
public class AccountType
{
	public const int	Robot 				= 0;
	public const int	Velnevia				= 1;
	public const int	ND					= 2;
	public const int	Facebook				= 3;
	public const int	QuickGame			= 4;
	public const int	Pc					= 9;
	public static readonly int None			= -1;
}
