namespace tuanWeb
{
    /// <summary>
    /// Each nonzero state is a distinct bit: 1, 2, 4, 8, 16.
    /// </summary>
    public enum TeamState
    {
        begin = 1,
        fail = 0x10,
        /// <summary>
        /// Zero, so default(TeamState) is none.
        /// </summary>
        none = 0,
        successbuy = 0x2,
        successnobuy = 0x4,
        successtimeover = 0x8
    }
}
