/*
 * Deprecated two-factor methods with fixed values 0 to 2. Using the type gives a warning rather
 * than an error.
 */
using System;
using SuperCommon;


namespace SELVILOR.SDK.Models
{
	[Obsolete("TwoFactorAuthenticationType is deprecated.  Please use DeliveryMethodType instead.", false)]
	public enum TwoFactorAuthenticationType
	{
		UnAssigned = 0,
		Authenticator = 1,
		Email = 2,
	}
}
