// Stand-in for iTween's camera fades: there is no screen here to fade, so they draw nothing.
public class iTween
{
    public static void CameraFadeAdd() { }
    public static void CameraFadeFrom(float amount, float time) { }
    public static void CameraFadeTo(float amount, float time) { }
}
