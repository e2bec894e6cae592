/*
 * Names the result codes the licensing service returns in Soap_Response.
 */

namespace SelroVik.LicenseActivator.Models
{
	public enum LacReturnCode
	{
		Success = 0,
		PleaseWait = 1,
		InvalidHostIDs = 20,
		ActivationKeyInvalid = 101,
	}
}
