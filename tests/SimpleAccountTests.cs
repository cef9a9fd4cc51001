/*
 * Tests SimpleAccount, the wrapper around an Account: equality and hashing by id, the desktop type
 * code, the report name, the account number without wildcards, and the parent name.
 */
using System;
using System.Collections.Generic;
using Xunit;

using Intuit.Ipp.Data;
using qbOnlineApiNamespace;

namespace qbOnlineApi.Tests
{
    public class SimpleAccountTests
    {
        private static Account Acc(string v_id, string v_acctNum, string v_fullName)
        {
            Account acc = new Account();
            acc.Id = v_id;
            acc.AcctNum = v_acctNum;
            acc.FullyQualifiedName = v_fullName;
            // Name is the text after the last ':', or the whole name when there is none, so
            // "A:B:C" gives "C"; the full name must not be null.
            acc.Name = v_fullName.Substring(v_fullName.LastIndexOf(':') + 1);
            return acc;
        }

        [Fact]
        public void AccountIsFoundById()
        {
            Dictionary<SimpleAccount, string> dict = new Dictionary<SimpleAccount, string>();
            dict.Add(new SimpleAccount(Acc("7", null, "Checking")), "found");
            List<SimpleAccount> list = new List<SimpleAccount>(dict.Keys);

            // A wrapper made from the number 7 finds the one made from Id "7", so an id given as
            // text and one given as a number compare and hash alike.
            Assert.Equal("found", dict[new SimpleAccount(7)]);
            Assert.False(dict.ContainsKey(new SimpleAccount(8)));
            Assert.Contains(new SimpleAccount(7), list);
            // Equals with a raw Account compares only the id, so a different name still matches.
            Assert.True(list[0].Equals((object)Acc("7", null, "Other")));
            Assert.False(list[0].Equals((object)Acc("8", null, "Checking")));
        }

        [Fact]
        public void DesktopTypeAndReportName()
        {
            Account acc = Acc("1", "1000", "Checking");
            acc.AccountType = AccountTypeEnum.Bank;

            Assert.Equal(3, new SimpleAccount(acc).AccountTypeDesktopInt);
            Assert.Equal("1000 Checking", new SimpleAccount(acc).AccountReportName);
            Assert.Equal("Checking", new SimpleAccount(Acc("2", "", "Checking")).AccountReportName);
        }

        [Fact]
        public void AcctNumSanitizedDropsWildcards()
        {
            // Each '*', '?' and '~' is dropped, so "10*0?1~" becomes "1001".
            Assert.Equal("1001", new SimpleAccount(Acc("1", "10*0?1~", "Checking")).AcctNumSanitized);
        }

        [Fact]
        public void SubAccountGivesItsParentName()
        {
            SimpleAccount account = new SimpleAccount(Acc("1", null, "A:B:C"));
            Assert.Equal(string.Empty, account.ParentFullName);

            account.IsSubAccount = true;

            Assert.True(account.IsSubAccount);
            Assert.Equal("A:B", account.ParentFullName);
            Assert.Equal("A:B", account.ParentFullNameSanitized);
        }
    }
}
