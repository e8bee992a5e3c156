namespace CalvaFen.Resolver
{
    /// <summary>
    /// A set of lookups a payment resolver searches.
    /// </summary>
    public interface ILVMCache
    {
    }
}
