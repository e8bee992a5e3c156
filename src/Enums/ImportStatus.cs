using System.ComponentModel;

namespace CalvaFen.Enums
{
    /// <summary>
    /// Lists payment import outcomes, each with a Swedish display description; the errors start at
    /// 300.
    /// </summary>
    public enum ImportStatus
    {
        [Description("Okänd")]
        NA = -1,
        [Description("Betalning skapad")]
        PAYMENT_CREATED = 1,
        [Description("Redan betald")]
        ALREADY_PAYED = 2,
        /// <summary>
        /// Takes the value 3 implicitly, so PENDING is 4 and FOUND is 5.
        /// </summary>
        [Description("Hittade inte en obetald faktura")]
        NOT_FOUND,
        [Description("Väntar")]
        PENDING,
        [Description("Referens hittad")]
        FOUND,
        [Description("Kreditering inte tillåten")]
        ERR_CREDIT_NOT_ALLOWED = 300,
        [Description("Okänt fel i Visma")]
        ERR_UNKNOWN = 301
    }
}
