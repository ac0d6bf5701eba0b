// Stand-in for Voice (company SDK sound switch): the voice is on while sound effects are not muted.

public static class Voice
{
    public static bool GetVoice()
    {
        return !WJSound2D.MuteSoundEffect;
    }
}
