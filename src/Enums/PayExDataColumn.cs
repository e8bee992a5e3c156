/*
 * Names 21 data columns with explicit int values from 1 to 21, in declared order.
 */
namespace CalvaFen.Enums
{
    /// <summary>
    /// No member has value 0, so default(PayExDataColumn) matches none of these names.
    /// </summary>
    public enum PayExDataColumn : int
    {
        PayExBatchNo = 1,
        TransNo = 2,
        OrderId = 3,
        DateCreated = 4,
        DateModified = 5,
        Privider = 6,
        Type = 7,
        Amount = 8,
        Currency = 9,
        ProductNumber = 10,
        Description = 11,
        VATAmount = 12,
        VATPercentage = 13,
        CreditCardBatchNo = 14,
        DirectDebitBankRef = 15,
        Reference = 16,
        PayExAccountNumber = 17,
        RefTranNo = 18,
        SalesChannel = 19,
        Brand = 20,
        PointOfSale = 21
    }
}
