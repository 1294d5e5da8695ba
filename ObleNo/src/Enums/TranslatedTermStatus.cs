/*
 * Status of a translated term: none, or imported from a translator.
 */
namespace ObleNo.Enums
{
    public enum TranslatedTermStatus
    {
        None = 0,
        ImportedFromTranslator = 10
    }
}
