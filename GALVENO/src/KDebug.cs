/// <summary>
/// Logging hook whose Log method discards every message it receives.
/// </summary>
class KDebug
{
    public KDebug()
    {
    }

    public static void Log(string str)
    {
    }

}
