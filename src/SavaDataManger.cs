/// <summary>
/// Declares a language enum and shared static year, month, day fields.
/// </summary>
public enum LanguageType
{
    Chinese = 1,
    English = 2,
}


public static class SavaDataManger
{
    public static int Year;
    public static int Month;
    public static int Day;
}
