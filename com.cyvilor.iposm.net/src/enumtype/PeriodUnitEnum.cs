namespace com.cyvilor.iposm.net.enumtype
{
    /// <summary>
    /// Numbered 0 (YEAR) to 3 (HOUR), largest unit first. Inserting a member shifts the later
    /// values.
    /// </summary>
    public enum PeriodUnitEnum
    {
        YEAR,

        MONTH,

        DAY,

        HOUR,
    }
}
