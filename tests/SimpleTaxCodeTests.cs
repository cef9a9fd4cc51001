/*
 * Tests SimpleTaxCode: equality uses only the id, whether compared with another wrapper or a raw
 * TaxCode, and IsActive is a lower-case string.
 */
using System;
using Xunit;

using Intuit.Ipp.Data;
using qbOnlineApiNamespace;

namespace qbOnlineApi.Tests
{
    public class SimpleTaxCodeTests
    {
        [Fact]
        public void EqualByIdOnly()
        {
            TaxCode code = new TaxCode();
            code.Id = "3";
            code.Name = "TAX";
            SimpleTaxCode taxCode = new SimpleTaxCode(code);

            Assert.True(taxCode.Equals(new SimpleTaxCode(3)));
            // Equals(object) accepts a TaxCode and matches it on Id, ignoring Name.
            Assert.True(new SimpleTaxCode(3).Equals((object)code));
            Assert.False(taxCode.Equals(new SimpleTaxCode(4)));
        }

        [Fact]
        public void InactiveCodeReadsFalse()
        {
            // The flag comes back as text, not as a bool.
            Assert.Equal("false", new SimpleTaxCode(new TaxCode { Id = "3", Active = false }).IsActive);
            Assert.Equal("true", new SimpleTaxCode(new TaxCode { Id = "3", Active = true }).IsActive);
        }
    }
}
