namespace obralio
{
    /// <summary>
    /// Capture card kinds as DeviceMan's card list reports them in CardList_T.iCategory.
    /// </summary>
    public class HDCapMgr
    {
        public enum Category
        {
            Opencores = 1,
            serberus = 2,
            libra = 3,
            noname = 4,
            /// <summary>
            /// The card with no CPLD: record only, no video source combos.
            /// </summary>
            Generic = 20526
        }
    }
}
