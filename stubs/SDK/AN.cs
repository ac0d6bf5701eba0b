// Stand-in for AN (company SDK action codes for WJUtils.CallAction_Void); the number is the stand-in's choice.

public enum AN
{
    ShowMoreGameDialog = 10
}
