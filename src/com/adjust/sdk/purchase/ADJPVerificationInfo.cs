/*
 * Holds the result of an Adjust purchase verification, filled in from a JSON reply, and gives each
 * verification state a fixed name. The parsing constructor reads the message, status code and
 * state through ADJPUtils keys. The extension method turns a state back into its name.
 */
namespace com.adjust.sdk.purchase
{
	public class ADJPVerificationInfo
	{
		public ADJPVerificationInfo() { }

		public ADJPVerificationInfo(string jsonString)
		{
			var jsonNode = JSON.Parse(jsonString);

			// If parsing gives null, the object keeps its defaults: StatusCode 0, and Message and
			// VerificationState null.
			if (jsonNode == null)
			{
				return;
			}

			Message = ADJPUtils.GetJsonString(jsonNode, ADJPUtils.KeyMessage);

			var statusCodeString = ADJPUtils.GetJsonString(jsonNode, ADJPUtils.KeyStatusCode);
			var verificationStateString = ADJPUtils.GetJsonString(jsonNode, ADJPUtils.KeyVerificationState);

			StatusCode = int.Parse(statusCodeString);
			VerificationState = ADJPUtils.StringToVerificationState(verificationStateString);
		}

		public int StatusCode { get; set; }
		public string Message { get; set; }

		public ADJPVerificationState? VerificationState { get; set; }
	}

	public static class ADJPVerificationStateExtension
	{
		public static string VerificationStateToString(this ADJPVerificationState verificationState)
		{
			switch (verificationState)
			{
				case ADJPVerificationState.ADJPVerificationStatePassed:
					return "ADJPVerificationStatePassed";
				case ADJPVerificationState.ADJPVerificationStateFailed:
					return "ADJPVerificationStateFailed";
				case ADJPVerificationState.ADJPVerificationStateUnknown:
					return "ADJPVerificationStateUnknown";
				case ADJPVerificationState.ADJPVerificationStateNotVerified:
					return "ADJPVerificationStateNotVerified";
				// Any value outside the four named states gives "INVALID".
				default:
					return "INVALID";
			}
		}
	}
}
