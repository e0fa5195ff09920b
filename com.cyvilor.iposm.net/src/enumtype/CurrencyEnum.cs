namespace com.cyvilor.iposm.net.enumtype
{
    /// <summary>
    /// Members are numbered 0 and 1 in declaration order. Reordering them changes any stored
    /// numeric values.
    /// </summary>
    public enum CurrencyEnum
    {
        CNY,

        CMY,
    }
}
