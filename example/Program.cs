/*
 * Runs the library once from start to finish. It writes a plain and an encrypted setting to the
 * config file named by the first argument and reads both back. It then wraps an account and a
 * company built in code and prints their derived fields. The first argument must be given, or
 * args[0] throws.
 */
using System;

using Intuit.Ipp.Data;
using qbOnlineApiNamespace;

namespace Example
{
    class Program
    {
        static void Main(string[] args)
        {
            // settings file: one plain and one encrypted value, read back by a new MyConfig
            MyConfig config = new MyConfig(args[0]);
            string encText = null;
            config.WriteSetting("CompanyFolder", "/home/books", null, true, false, ref encText);
            config.WriteSetting("AccessToken", "my-secret-token", null, true, true, ref encText);

            // A new instance reads the file again, so the printed values come from disk, with the
            // token decrypted.
            MyConfig reread = new MyConfig(args[0]);
            Console.WriteLine("CompanyFolder: " + reread.ReadSetting("CompanyFolder", true));
            Console.WriteLine("AccessToken:   " + reread.ReadSetting("AccessToken", true));
            Console.WriteLine("  stored as:   " + encText);

            // one account and one company built in code
            Account acc = new Account();
            acc.Id = "42";
            acc.AcctNum = "1000";
            acc.Name = "Checking";
            acc.FullyQualifiedName = "Assets:Bank:Checking";
            acc.AccountType = AccountTypeEnum.Bank;
            acc.SubAccount = true;
            SimpleAccount account = new SimpleAccount(acc);
            // Prints "1000 Checking" and desktop type 3 for this bank account, as the tests check.
            Console.WriteLine("Account:       " + account.AccountReportName
                              + ", desktop type " + account.AccountTypeDesktopInt
                              + ", parent " + account.ParentFullName);

            CompanyInfo info = new CompanyInfo();
            // Tidying turns each '/' and ':' into a space, so the file name printed is "Acme West
            // Books".
            info.CompanyName = "Acme/West: Books";
            info.FiscalYearStartMonth = MonthEnum.February;
            info.NameValue = new NameValue[] { new NameValue { Name = "CompanyType", Value = "LLC" } };
            SimpleCompany company = new SimpleCompany(info);
            Console.WriteLine("Company:       " + company.CompanyName("(none)")
                              + ", file name " + company.CompanyTidyName("company")
                              + ", type " + company.CompanyType
                              + ", fiscal year from " + company.FiscalYearStartMonthStr);
        }
    }
}
