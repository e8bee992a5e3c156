namespace CalvaFen.Enums
{
    /// <summary>
    /// Lists the kinds of payment input file; Unknown is 0, the default value.
    /// </summary>
    public enum InputFileType
    {
        Unknown,
        BGMAX,
        PayEx,
        PayPal,
        NetAccept,
        Klarna,
        Klarna2,
        SEB,
        Swedbank,
        CDON,
        Amazon,
        DIBS,
        Svea,
        /// <summary>
        /// Walley is the only type ShouldUseSftp can route to SFTP.
        /// </summary>
        Walley,
        Adyen
    }
}
