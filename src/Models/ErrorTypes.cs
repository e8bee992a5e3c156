/*
 * Error categories, implicitly numbered 0 to 5 in order, so Article is the default.
 */
namespace CalvaFen.Models
{
    public enum ErrorTypes
    {
        Article,
        Customer,
        PriceList,
        Order,
        WayOfTransport,
        Currency
    }
}
