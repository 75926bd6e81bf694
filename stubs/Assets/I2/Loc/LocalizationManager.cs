// Replacement of the third-party localization asset's LocalizationManager, written from its callers
// (UIManager, StoreUIManager): the current language, "English" unless set ("Chinese").
namespace I2.Loc
{
	public static class LocalizationManager
	{
		public static string CurrentLanguage = "English";
	}
}
