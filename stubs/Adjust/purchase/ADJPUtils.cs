// Stand-in for com.adjust.sdk.purchase.ADJPUtils (Adjust purchase SDK): the keys of a verification answer and the
// helpers that read it.

namespace com.adjust.sdk.purchase
{
    public class ADJPUtils
    {
        public static string KeyMessage = "message";
        public static string KeyStatusCode = "status_code";
        public static string KeyVerificationState = "verification_state";

        // The text of the key's value, or null when the key is missing or null.
        public static string GetJsonString(JSONNode node, string key)
        {
            if (node == null)
            {
                return null;
            }
            JSONNode value = node[key];
            if (value == null)
            {
                return null;
            }
            return value.Value;
        }

        // The state named as ADJPVerificationStateExtension writes it (e.g. "ADJPVerificationStatePassed"); null otherwise.
        public static ADJPVerificationState? StringToVerificationState(string s)
        {
            switch (s)
            {
                case "ADJPVerificationStatePassed":
                    return ADJPVerificationState.ADJPVerificationStatePassed;
                case "ADJPVerificationStateFailed":
                    return ADJPVerificationState.ADJPVerificationStateFailed;
                case "ADJPVerificationStateUnknown":
                    return ADJPVerificationState.ADJPVerificationStateUnknown;
                case "ADJPVerificationStateNotVerified":
                    return ADJPVerificationState.ADJPVerificationStateNotVerified;
                default:
                    return null;
            }
        }
    }
}
