// Stand-in for GamePlatform (company SDK platform ids); ANDROID has the number of PlatformVersion.ChineseAndroid.

public enum GamePlatform
{
    ANDROID = 1
}
