// Stand-in for the QuickBooks Online .NET SDK's data classes (Intuit.Ipp.Data), which the
// NuGet registry here does not serve. It holds only the members that src/ uses, each a plain
// get/set property, so that the library builds and runs; it is not the SDK.
using System;

namespace Intuit.Ipp.Data
{
    public enum AccountTypeEnum
    {
        AccountsPayable, AccountsReceivable, Bank, CostOfGoodsSold, CreditCard, Equity,
        Expense, FixedAsset, Income, LongTermLiability, OtherAsset, OtherCurrentAsset,
        OtherCurrentLiability, OtherExpense, OtherIncome, NonPosting
    }

    /// <summary>
    /// This enum is empty in the stub, so Classification can only hold its default zero value; the
    /// SDK's enum has the members Asset, Equity, Expense, Liability and Revenue.
    /// </summary>
    public enum AccountClassificationEnum
    {
    }

    public enum MonthEnum
    {
        January, February, March, April, May, June,
        July, August, September, October, November, December
    }

    public class ReferenceType
    {
        public string Value { get; set; }
    }

    public class NameValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class TelephoneNumber
    {
        public string FreeFormNumber { get; set; }
    }

    public class WebSiteAddress
    {
        public string URI { get; set; }
    }

    public class PhysicalAddress
    {
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }
        public string Line4 { get; set; }
    }

    public class Account
    {
        public string Id { get; set; }
        public string AcctNum { get; set; }
        public string Name { get; set; }
        public string FullyQualifiedName { get; set; }
        public AccountTypeEnum AccountType { get; set; }
        public string AccountSubType { get; set; }
        public bool Active { get; set; }
        public AccountClassificationEnum Classification { get; set; }
        public string Description { get; set; }
        public ReferenceType ParentRef { get; set; }
        public bool SubAccount { get; set; }
    }

    public class CompanyInfo
    {
        public string CompanyName { get; set; }
        public string LegalName { get; set; }
        public string Country { get; set; }
        public DateTime CompanyStartDate { get; set; }
        public TelephoneNumber PrimaryPhone { get; set; }
        public TelephoneNumber Fax { get; set; }
        public WebSiteAddress WebAddr { get; set; }
        public PhysicalAddress CompanyAddr { get; set; }
        public NameValue[] NameValue { get; set; }
        public MonthEnum FiscalYearStartMonth { get; set; }
        public MonthEnum TaxYearStartMonth { get; set; }
    }

    public class TaxCode
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public string Description { get; set; }
    }
}
