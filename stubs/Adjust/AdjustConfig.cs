// Stand-in for com.adjust.sdk.AdjustConfig (Adjust SDK for Unity): the app token, environment and options, kept.

namespace com.adjust.sdk
{
    public class AdjustConfig
    {
        internal readonly string AppToken;
        internal readonly AdjustEnvironment Environment;
        internal readonly bool AllowSuppressLogLevel;
        internal AdjustLogLevel LogLevel;
        internal bool SendInBackground;

        public AdjustConfig(string appToken, AdjustEnvironment environment, bool allowSuppressLogLevel)
        {
            AppToken = appToken;
            Environment = environment;
            AllowSuppressLogLevel = allowSuppressLogLevel;
        }

        public void setLogLevel(AdjustLogLevel logLevel)
        {
            LogLevel = logLevel;
        }

        public void setSendInBackground(bool sendInBackground)
        {
            SendInBackground = sendInBackground;
        }
    }
}
