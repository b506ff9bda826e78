/// <summary>
/// Difficulty steps and the reset of the values that the next run starts from.
/// </summary>
public class Utils
{
    //puts back what the next run reads at its start.
    public static void resetValues()
    {
        Constant.isTaped = false;
        Constant.isPausedVar = false;
        Constant.noOfGears = 3;
        Constant.rotationOfGears = 0;
        Constant.sizeOfGears = 0;
        Constant.ColorNumber = 0;
    }

    /// <summary>
    /// Every 10 points: one more gear a section (3 up to 6), gears 0.5 faster and 0.05 smaller (down
    /// to -0.2).
    /// </summary>
    public static void updateGearsValues()
    {
        int level = Constant.score / 10;
        Constant.noOfGears = System.Math.Min(3 + level, 6);
        Constant.rotationOfGears = level * 0.5f;
        Constant.sizeOfGears = System.Math.Max(level * -0.05f, -0.2f);
    }
}
