/// <summary>
/// Process-wide static counter and timestamp, both starting at zero.
/// </summary>
public static class LoadingData {
    public static int counter = 0;
    public static float lastTime = 0f;
}
