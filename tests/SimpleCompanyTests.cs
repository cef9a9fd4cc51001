/*
 * Tests SimpleCompany, the wrapper around CompanyInfo: the tidy file name and the display name
 * with their fallbacks, name-value lookups, start months spelt out, and blank strings for contact
 * details that are null.
 */
using System;
using Xunit;

using Intuit.Ipp.Data;
using qbOnlineApiNamespace;

namespace qbOnlineApi.Tests
{
    public class SimpleCompanyTests
    {
        private static SimpleCompany Company(string v_name)
        {
            CompanyInfo info = new CompanyInfo();
            info.CompanyName = v_name;
            return new SimpleCompany(info);
        }

        [Fact]
        public void TidyNameReplacesFileNameCharactersAndFallsBack()
        {
            // Each '/' and ':' becomes a space and the ends are trimmed, so "/A/B: Co" gives "A B
            // Co", keeping the double space.
            Assert.Equal("A B  Co", Company("/A/B: Co").CompanyTidyName("company"));
            // When nothing usable is left, or the name is null, the argument is returned.
            Assert.Equal("company", Company("/:*?").CompanyTidyName("company"));
            Assert.Equal("company", Company(null).CompanyTidyName("company"));
        }

        [Fact]
        public void CompanyNameIsMadeSafeAndFallsBack()
        {
            // Tab, carriage return and line feed become spaces and the ends are trimmed.
            Assert.Equal("Acme Books", Company(" Acme\tBooks\r\n").CompanyName("(none)"));
            // An empty name also falls back, unlike MakeSafeString, which falls back only on null.
            Assert.Equal("(none)", Company("").CompanyName("(none)"));
            Assert.Equal("(none)", Company(null).CompanyName("(none)"));
        }

        [Fact]
        public void NameValueEntriesAreFoundWhateverTheCase()
        {
            CompanyInfo info = new CompanyInfo();
            info.NameValue = new NameValue[] {
                new NameValue { Name = "companytype", Value = "LLC" },
                new NameValue { Name = "FirstTxnDate", Value = "2020-01-31" } };
            SimpleCompany company = new SimpleCompany(info);

            // The lookup ignores case: the entry named "companytype" answers CompanyType.
            Assert.Equal("LLC", company.CompanyType);
            Assert.Equal("2020-01-31", company.FirstTransactionDateStr);
        }

        [Fact]
        public void FebruaryStartMonthIsSpeltOut()
        {
            CompanyInfo info = new CompanyInfo();
            info.FiscalYearStartMonth = MonthEnum.February;
            info.TaxYearStartMonth = MonthEnum.February;
            SimpleCompany company = new SimpleCompany(info);

            Assert.Equal("February", company.FiscalYearStartMonthStr);
            Assert.Equal("February", company.TaxYearStartMonthStr);
        }

        [Fact]
        public void MissingContactDetailsGiveBlanks()
        {
            SimpleCompany company = Company("Acme");

            Assert.Equal(string.Empty, company.PhoneString);
            Assert.Equal(string.Empty, company.FaxString);
            Assert.Equal(string.Empty, company.WebAddrString);
            // With CompanyAddr null, the property still returns an address whose six fields are
            // empty strings rather than null.
            PhysicalAddress addr = company.PhysicalAddress;
            Assert.All(new string[] { addr.City, addr.PostalCode, addr.Line1, addr.Line2, addr.Line3, addr.Line4 },
                       field => Assert.Equal(string.Empty, field));
        }
    }
}
