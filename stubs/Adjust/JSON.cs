// Stand-in for com.adjust.sdk.JSON (the SimpleJSON copy inside the Adjust SDK): parses a JSON text into a JSONNode
// tree (System.Text.Json does the reading); text that is not JSON gives null.
using System.Text.Json;

namespace com.adjust.sdk
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrEmpty(aJSON))
            {
                return null;
            }
            try
            {
                using (JsonDocument document = JsonDocument.Parse(aJSON))
                {
                    return JSONNode.From(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
