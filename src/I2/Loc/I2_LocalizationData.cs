namespace I2.Loc
{
    /// <summary>
    /// Flags combine bitwise. AutoTranslated_All sets every bit.
    /// </summary>
    public enum TranslationFlag : byte
    {
        AutoTranslated_Normal = 0x01,
        AutoTranslated_Touch = 0x02,
        AutoTranslated_All = 0xFF,
    }

    /// <summary>
    /// Holds one term's source text plus a language code for each requested target. Results hold
    /// the translations.
    /// </summary>
    public struct TranslationRequest
    {
        public string Term;
        public string Text;
        public string LanguageCode; // i.e. ES or RU or english

        public string[] TargetLanguagesCode;    // i.e. ES or RU Turkish  (tehse are LanguageCodes so they dont need to be the name of the language)
        public string[] Results;
    }


    /// <summary>
    /// Explicit values keep stored settings stable.
    /// </summary>
    public enum eSpreadsheetUpdateMode
    {
        None = 0,
        Replace = 1,
        Merge = 2,
        AddNewTerms = 3,
    }

    /// <summary>
    /// Kinds of asset a localization term can resolve to.
    /// </summary>
    public enum eTermType
    {
        Text,
        Font,
        Texture,
        AudioClip,
        GameObject,
        Sprite,
        Material,
        Object
    }
}
