/// <summary>
/// Flags and records shared by the hub's games. Service fills them from the activity's answers.
/// </summary>
public static class GlobalValue
{
    public static int VideoAppear;
    public static int CommentAppear;
    public static int UITpyeAppear;
    public static int GetNoTest_BL;
    public static int GetShowAdsLevel;
    public static int[] TheRecordNumber;
}
