// Stand-in for TORVILOR.SettingReader (company SDK): the reader of the SDK's SettingAsset.

namespace TORVILOR
{
    public class SettingReader : IScriptableObjectReader<SettingReader, SettingAsset>
    {
    }
}
