/*
 * Resolvers report whether they apply, test a reference against an ILVMCache, and return a Payment
 * from Handle.
 */
using CalvaFen.Models;
using CalvaFen.Resolver;
using System.Collections.Generic;

namespace CalvaFen.Resolvers
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly.
    /// </summary>
    interface IPaymentResolver
    {
        bool Applicable();
        bool HitsExists(ILVMCache caches, string theref);
        Payment Handle(Payment payment, ILVMCache caches, List<string> possiblerefs, string theref);
    }
}
