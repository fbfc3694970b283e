/*
 * MFA policy kinds numbered 0 to 5, with UnAssigned as the default.
 */
namespace SELVILOR.SDK.Models
{
	public enum MfaPolicyConfigType
	{
		UnAssigned,
		Password,
		IdProvider,
		DigitPass,
		TOTP,
		Certificate
	}
}
