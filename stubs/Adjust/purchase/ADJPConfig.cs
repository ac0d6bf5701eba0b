// Stand-in for com.adjust.sdk.purchase.ADJPConfig (Adjust purchase SDK): the app token, environment and log level, kept.

namespace com.adjust.sdk.purchase
{
    public class ADJPConfig
    {
        internal readonly string AppToken;
        internal readonly ADJPEnvironment Environment;
        internal ADJPLogLevel LogLevel;

        public ADJPConfig(string appToken, ADJPEnvironment environment)
        {
            AppToken = appToken;
            Environment = environment;
        }

        public void SetLogLevel(ADJPLogLevel logLevel)
        {
            LogLevel = logLevel;
        }
    }
}
