/*
 * Enumerations of languages and sales locations in the LocalInfo namespace, each counting up from
 * 0.
 */
namespace LocalInfo
{
    public enum Language
    {
        LANGUAGE_KOREA,
        LANGUAGE_ENGLISH,
        LANGUAGE_CHAINESE,
        LANGUAGE_JAPANESE
    }

    public enum SalesLocation
    {
        SALES_HQ,
        SALES_STA,
        SALES_STE,
        SALES_TSTO
    }
}
