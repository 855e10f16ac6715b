/*
 * Declares the license certificate kinds and the license tiers used by licensing.
 */
namespace ActivePrintSystem.Licensing
{
	internal enum CertificateType
    {TrialVersion, ExtendedTrialVersion, FullRetail_Activated, FullRetail_NoFingerprint, FullRetail_NotActivated}

	internal enum LicenseType{TrialVersion, Basic, Standard, Professional, Custom};
}
