/*
 * Wraps Intuit SDK company and account records in read-mostly adapters that turn missing or
 * failing values into empty strings or caller-supplied defaults, and adds a validated report date
 * range. SimpleCompany holds one CompanyInfo given at construction, and each getter reads it on
 * demand; most getters swallow exceptions rather than propagate them. SimpleAccount wraps one
 * Account and bases equality and hashing solely on its Id string, so instances can key hash
 * collections and be compared with raw Account objects. ReportDateRange keeps its bounds as OLE
 * Automation doubles and replaces an inverted or unconvertible pair with the widest range while
 * recording validity. Name cleanup is delegated to qbOnlineApiCSObject.MakeSafeString and
 * GetParentName.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Reflection;

using Intuit.Ipp.Data;

namespace qbOnlineApiNamespace
{
    /// <summary>
    /// Read-only view over a single CompanyInfo; nothing here ever modifies the wrapped object.
    /// </summary>
    public class SimpleCompany
    {
        //-----------------------------------------------------------------------
        // basic data
        private CompanyInfo m_IntuitCompanyInfo = null;
        // constructor
        /// <summary>Construct a SimpleCompany object</summary>
        /// <param name="v_IntuitCompanyInfo">Intuit.Ipp.Data.CompanyInfo</param>
        /// <returns></returns>
        /// 
        public SimpleCompany(CompanyInfo v_IntuitCompanyInfo)
        {
            // The argument is stored without a null check; guarded getters then return empty
            // values, but CompanyName and LegalName read the field outside any try and need it
            // non-null.
            m_IntuitCompanyInfo = v_IntuitCompanyInfo;
        }
        /// <summary>get a value from the DSE list</summary>
        /// <param name="v_dseKey">string name</param>
        /// <returns>string</returns>
        private string CompanyInforDSE(string v_dseKey)
        {
            // Linear scan of the NameValue pairs; returns empty when the info or its list is null,
            // when no name matches, or when any step throws, for example on a null element.
            string r_val = String.Empty;
            try {
                if (m_IntuitCompanyInfo != null && m_IntuitCompanyInfo.NameValue != null) {
                    int cnt = m_IntuitCompanyInfo.NameValue.Length;
                    for (int i = 0; i < cnt; i++) {
                        // OrdinalIgnoreCase lets "firsttxndate" match any casing of the key; the
                        // break means the first of duplicate names wins.
                        if (String.Compare(m_IntuitCompanyInfo.NameValue[i].Name, v_dseKey, StringComparison.OrdinalIgnoreCase) == 0) {
                            r_val = m_IntuitCompanyInfo.NameValue[i].Value;
                            break;
                        }
                    }
                }
            } catch {
            }
            return r_val;
        }

        public string CompanyDSEString
        {
            get {
                // Dumps every name-value pair on its own line as "[Name] = <Value>", so a pair
                // (CompanyType, X) becomes "[CompanyType] = <X>" plus Environment.NewLine; the
                // result is empty when there are no pairs.
                string r_val = String.Empty;
                try {
                    if (m_IntuitCompanyInfo != null && m_IntuitCompanyInfo.NameValue != null) {
                        int cnt = m_IntuitCompanyInfo.NameValue.Length;
                        string d_name = String.Empty;
                        string d_value = String.Empty;
                        for (int i = 0; i < cnt; i++) {
                            d_name = m_IntuitCompanyInfo.NameValue[i].Name;
                            d_value = m_IntuitCompanyInfo.NameValue[i].Value;
                            r_val = r_val + "[" + d_name + "] = <" + d_value + ">" + System.Environment.NewLine;
                        }
                    }
                } catch {
                }
                return r_val;
            }
        }
        /// <summary>my qbIppTool version</summary>
        /// <param name="v_defaulValue">default</param>
        /// <returns>string</returns>
        public string MyToolVersion(string v_defaulValue)
        {
            string r_val = string.Empty;
            try {
                r_val = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                r_val = r_val.Replace(".", null);
            }
            catch {
            }
            // Falls back to the caller's default when the version could not be read or came out
            // empty.
            if (string.IsNullOrEmpty(r_val)) {
                r_val = v_defaulValue;
            }
            return r_val;
        }
        // my ipp SDK.VersionString
        public string MySDKVersion
        {
            get {
                // typeof(Account) is used only to locate the Intuit data assembly; its dotted
                // version is returned, or the placeholder if any step throws.
                string r_val = "SDK.Version.Build.Unknown";
                try {
                    Type t = typeof(Account);
                    r_val = t.Assembly.GetName().Version.ToString();
                } catch {
                }
                return r_val;
            }
        }
        /// <summary>CompanyStartDateFMT</summary>
        /// <param name="v_dateFormat">string</param>
        /// <returns>string</returns>
        public string CompanyStartDateFMT(string v_dateFormat)
        {
            string r_val = string.Empty;
            try {
                // The caller's format string goes straight to DateTime.ToString; a null company or
                // an invalid format throws and yields empty.
                r_val = m_IntuitCompanyInfo.CompanyStartDate.ToString(v_dateFormat); 
            } catch {
            }
            return r_val;
        }
        /// <summary>get the String</summary>
        /// <returns>string</returns>
        public string PhoneString
        {
            get {
                string r_val = string.Empty;
                try {
                    TelephoneNumber telNum = m_IntuitCompanyInfo.PrimaryPhone;
                    // A missing phone object or a null FreeFormNumber both end as empty, and the
                    // check below turns a null result into empty.
                    r_val = telNum == null ? string.Empty: telNum.FreeFormNumber;
                    if (string.IsNullOrEmpty(r_val)) {
                        r_val = string.Empty;
                    }                    
                } catch {                    
                }
                return r_val;
            }
        }
        /// <summary>get the String</summary>
        /// <returns>string</returns>
        public string FaxString
        {
            get {
                string r_val = string.Empty;
                try {
                    TelephoneNumber fax = m_IntuitCompanyInfo.Fax;
                    // Same null-to-empty handling as PhoneString, applied to the fax number.
                    r_val = fax == null ? string.Empty : fax.FreeFormNumber;
                    if (string.IsNullOrEmpty(r_val)) {
                        r_val = string.Empty;
                    }
                } catch {                    
                }
                return r_val;
            }
        }
        /// <summary>get the String</summary>
        /// <returns>string</returns>
        public string WebAddrString
        {
            get {
                string r_val = string.Empty;
                try {
                    WebSiteAddress webAddr = m_IntuitCompanyInfo.WebAddr;
                    // Same null-to-empty handling, reading the URI of the web address.
                    r_val = webAddr == null ? string.Empty : webAddr.URI; 
                    if (string.IsNullOrEmpty(r_val)) {
                        r_val = string.Empty;
                    }
                } catch {                    
                }
                return r_val;
            }
        }
        /// <summary>get the PhysicalAddress</summary>
        /// <returns>PhysicalAddress</returns>
        public PhysicalAddress PhysicalAddress
        {
            get {
                // Returns the SDK's own address object when present; callers get a non-null object
                // in every case.
                PhysicalAddress r_addr = null;
                try {
                    r_addr = m_IntuitCompanyInfo.CompanyAddr;
                } catch {
                }
                if (r_addr == null) {
                    // Only City, PostalCode and Line1 to Line4 are set to empty on the substitute;
                    // its other members keep their defaults.
                    r_addr = new PhysicalAddress();
                    r_addr.City = String.Empty;
                    r_addr.PostalCode = String.Empty;
                    r_addr.Line1 = String.Empty;
                    r_addr.Line2 = String.Empty;
                    r_addr.Line3 = String.Empty;
                    r_addr.Line4 = String.Empty;
                }
                return r_addr;
            }
        }

        /// <summary>CompanyName</summary>
        /// <param name="v_defaulValue">default</param>
        /// <returns>string</returns>
        public string CompanyName(string v_defaulValue)
        {
            // Passing "" as the second argument makes an empty sanitized name fall through to the
            // caller's default.
            string r_val = qbOnlineApiCSObject.MakeSafeString(m_IntuitCompanyInfo.CompanyName, "");
            if (string.IsNullOrEmpty(r_val)) {
                r_val = v_defaulValue;
            }
            return r_val;
        }

        /// <summary>CompanyName with tidy</summary>
        /// <param name="v_defaulValue">default</param>
        /// <returns>string</returns>
        public string CompanyTidyName(string v_defaulValue)
        {
            // Builds a name usable in file paths: if CompanyName is null, Replace throws, the
            // catch leaves null, and the default is returned.
            string r_val = string.Empty;
            try {
                r_val = m_IntuitCompanyInfo.CompanyName;
            } 
            catch {
            }
            try {
                // Each of these 11 characters becomes a space, so "A/B: Co" turns into "A B  Co";
                // the string length never changes.
                char[] chars = new char[] { '/', '\\', '<', '>', ':', '?', '*', '|', '"', '%', '!' };
                for (int i = 0; i < chars.Length; i++) {
                    r_val = r_val.Replace(chars[i], ' ');
                }
                // TrimStart(null) strips only leading whitespace, so "/Acme" becomes "Acme", while
                // trailing spaces stay.
                r_val = r_val.TrimStart(null);
            }
            catch {
            }
            if (string.IsNullOrEmpty(r_val)) {
                r_val = v_defaulValue;
            }
            return r_val;
        }
        /// <summary>CompanyType</summary>
        public string CompanyType
        {
            get {
                // Read from the name-value list rather than from a typed member of CompanyInfo.
                return CompanyInforDSE("CompanyType");
            }
        }
        /// <summary>LegalName</summary>
        public string LegalName
        {
            get {
                // The raw LegalName is passed as the fallback argument to MakeSafeString.
                return qbOnlineApiCSObject.MakeSafeString(m_IntuitCompanyInfo.LegalName, m_IntuitCompanyInfo.LegalName);
            }
        }
        /// <summary>Country</summary>
        public string Country
        {
            get {
                string r_name = string.Empty;
                try {
                    // Empty only when reading the member throws; a null Country is returned as
                    // null.
                    r_name = m_IntuitCompanyInfo.Country;
                } catch {
                }
                return r_name;
            }
        }
        /// <summary>get the fiscal year start month</summary>
        /// <returns>string</returns>
        public string FiscalYearStartMonthStr
        {
            get {
                string r_val = string.Empty;
                try {
                    // Any enum name beginning with FEB, in any case, is replaced with "February";
                    // every other month is returned as its enum name unchanged.
                    r_val = m_IntuitCompanyInfo.FiscalYearStartMonth.ToString();
                    if ( r_val.StartsWith("FEB", StringComparison.OrdinalIgnoreCase) ) {
                        r_val = "February";
                    }
                } catch {
                }
                return r_val;
            }
        }
        /// <summary>get the tax year start month</summary>
        /// <returns>string</returns>
        public string TaxYearStartMonthStr
        {
            get {
                string r_val = string.Empty;
                try {
                    // Uses the same FEB-to-"February" mapping as FiscalYearStartMonthStr.
                    r_val = m_IntuitCompanyInfo.TaxYearStartMonth.ToString();
                    if (r_val.StartsWith("FEB", StringComparison.OrdinalIgnoreCase)) {
                        r_val = "February";
                    }
                } catch {
                }
                return r_val;
            }
        }
        /// <summary>FirstTransactionDate</summary>
        public string FirstTransactionDateStr
        {
            get {
                // Returned as the raw stored string from the name-value list, not parsed as a
                // date.
                return CompanyInforDSE("firsttxndate");
            }
        }
    }
    //--------------------------------------------------------------------------
    public class SimpleAccount : System.IEquatable<SimpleAccount>
    {
        //-----------------------------------------------------------------------
        // basic data
        private Account m_IntuitAccount = null;
        // matched to port2qb's data
        public bool bFoundMatched { get; set; }
        /// <summary>
        /// Both bFoundMatched and tbOpeningBalance are caller-managed state; the constructors reset
        /// them to false and 0.0, and nothing in this class reads them.
        /// </summary>
        public Double tbOpeningBalance { get; set; }
        
        /// <summary>
        /// A position in this table is the value AccountTypeDesktopInt returns, so entries must
        /// keep their order: "Bank" is index 3 and "NonPosting" is 16.
        /// </summary>
        private readonly string[] DesktopAccountTypeTable
            = new string[] { "Unspecified", "AccountsPayable", "AccountsReceivable", "Bank",
                "CostOfGoodsSold", "CreditCard", "Equity", "Expense", "FixedAsset", "Income",
                "LongTermLiability", "OtherAsset", "OtherCurrentAsset", "OtherCurrentLiability",
                "OtherExpense", "OtherIncome", "NonPosting", "" };

        // constructor
        /// <summary>Construct a SimpleAccount object</summary>
        /// <param name="v_IntuitAcc">Intuit.Ipp.Data.Account</param>
        /// <returns></returns>
        public SimpleAccount(Account v_IntuitAcc)
        {
            // Stores the account as given; the Id-based members below need its Id to be non-null.
            m_IntuitAccount = v_IntuitAcc;
            bFoundMatched = false;
            tbOpeningBalance = 0.0;
        }
        public SimpleAccount(int v_accID)
        {
            // Builds an Account carrying only an Id, for example 42 becomes "42"; because equality
            // and hashing read only Id, such an object works as a lookup key for a full account.
            m_IntuitAccount = new Account();
            m_IntuitAccount.Id = v_accID.ToString();
            bFoundMatched = false;
            tbOpeningBalance = 0.0;
        }

        // ToString
        /// <summary>ToString</summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null AcctNum concatenates as empty, which leaves a leading space before the name.
            return m_IntuitAccount.AcctNum + " " + m_IntuitAccount.FullyQualifiedName;
        }

        /// <summary>get the Account Report Name</summary>
        public string AccountReportName
        {
            get {
                // Prefixes the account number only when there is one, so AcctNum "1000" with Name
                // "Checking" gives "1000 Checking", and no number gives just "Checking".
                string r_name = m_IntuitAccount.Name;
                if (!string.IsNullOrEmpty(m_IntuitAccount.AcctNum)) {
                    r_name = m_IntuitAccount.AcctNum + " " + r_name;
                }
                return r_name;
            }
        }
        //-----------------------------------------------------------------------
        // Classically implement a type-safe object
        /// <summary>
        /// Will be called as needed in the Dictionary Find routines to match two accounts.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Accepts either a SimpleAccount or a raw Account and forwards to the matching typed
            // overload; any other type is unequal.
            if (obj == null) return false;
            SimpleAccount objAsSimpleAccount = obj as SimpleAccount;
            if (objAsSimpleAccount == null)
            {
                Account objAsIntuitAccount = obj as Account;
                if (objAsIntuitAccount == null) {
                    return false;
                }
                return Equals(objAsIntuitAccount);
            }
            else {
                return Equals(objAsSimpleAccount);
            }
        }    
        /// <summary>
        /// <see cref="qbOnlineApiNamespace.SimpleAccount"/>
        /// </summary>
        public bool Equals(SimpleAccount v_Account)
        {
            if (v_Account == null) return false;
            // This is an ordinal, case-sensitive string comparison of Ids, and it throws if this
            // instance's Id is null.
            return (m_IntuitAccount.Id.Equals(v_Account.m_IntuitAccount.Id));
        }
        public bool Equals(Account v_IntuitAcc)
        {
            if (v_IntuitAcc == null) return false;
            // Lets a wrapper be compared directly with an SDK Account by Id.
            return (m_IntuitAccount.Id.Equals(v_IntuitAcc.Id));
        }
        /// <summary>GetHashCode</summary>
        public override int GetHashCode()
        {
            // The Id is parsed as a 32-bit integer, so "42" hashes to 42; a non-numeric or
            // out-of-range Id throws and a null Id gives 0. Equal Id strings always give equal
            // hashes.
            return Convert.ToInt32(m_IntuitAccount.Id);
        }
        /// <summary>Equals with a string</summary>
        /// <param name="v_simpleAccount">SimpleAccount</param>
        /// <param name="v_id">string</param>
        /// <returns></returns>
        public static bool MatchByID(SimpleAccount v_simpleAccount, string v_id)
        {
            // Compares with the same ordinal Equals as the instance methods; a null account
            // argument throws.
            return v_simpleAccount.m_IntuitAccount.Id.Equals(v_id);
        }

        // basic data members wrapper
        /// <summary>IDInternal</summary>
        public string InternalID
        {
            get {
                return m_IntuitAccount.Id;
            }
        }
        /// <summary>get the AccountType</summary>
        public AccountTypeEnum AccountType
        {
            get {
                return m_IntuitAccount.AccountType;
            }
            set {
                m_IntuitAccount.AccountType = value;
            }
        }
        public int AccountTypeInt
        {
            get {
                // This is the SDK enum's numeric value, not the position in
                // DesktopAccountTypeTable.
                return (int)m_IntuitAccount.AccountType;
            }
        }
        // the Quickbooks Desktop AccountType index
        public int AccountTypeDesktopInt
        {
            get {
                // Matches the enum name against the table case-insensitively, so Bank gives 3; a
                // name not in the table gives 0, the same as "Unspecified".
                int r_val = 0;
                string accType = m_IntuitAccount.AccountType.ToString();
                for ( int i=0; i < DesktopAccountTypeTable.Length; i++ )
                {
                    if ( string.Compare(accType, DesktopAccountTypeTable[i], true) == 0 ){
                        r_val = i;
                        break;
                    }
                }
                return r_val;
            }
        }

        public string AccountTypeString
        {
            get {
                return m_IntuitAccount.AccountType.ToString();
            }
        }

        /// <summary>get the AccountSubType</summary>
        public string AccountSubType
        {
            get {
                // The setter writes through to the wrapped Account.
                return m_IntuitAccount.AccountSubType;
            }
            set {
                m_IntuitAccount.AccountSubType = value;
            }
        }
        /// <summary>get the AcctNum</summary>
        public string AcctNumSanitized
        {
            get {
                // Strips '*', '?' and '~' before MakeSafeString, so "10*0?~" gives "100". A null
                // AcctNum makes Replace throw after the assignment, so null is returned.
                string r_name = string.Empty;
                try {
                    r_name = m_IntuitAccount.AcctNum;
                    r_name = r_name.Replace("*", null);
                    r_name = r_name.Replace("?", null);
                    r_name = r_name.Replace("~", null);
                    r_name = qbOnlineApiCSObject.MakeSafeString(r_name, r_name);
                } catch {
                }
                return r_name;
            }
        }
        /// <summary>set/get the Active</summary>
        public int IsActive
        {
            get {
                // Maps the boolean to 1 or 0; the setter treats any non-zero value as active.
                int retval = 1;
                if (!m_IntuitAccount.Active) {
                    retval = 0;
                }
                return retval;
            }
            set {
                m_IntuitAccount.Active = value != 0;
            }
        }
        /// <summary>get the Classification</summary>
        public AccountClassificationEnum Classification
        {
            get {
                // Both accessors pass straight through to the wrapped Account.
                return m_IntuitAccount.Classification;
            }
            set {
                m_IntuitAccount.Classification = value;
            }
        }
        /// <summary>get the Description</summary>
        public string Description
        {
            get {
                // This is the raw text; DescriptionSanitized below runs it through MakeSafeString.
                return m_IntuitAccount.Description;
            }
            set {
                m_IntuitAccount.Description = value;
            }
        }
        /// <summary>get the Description</summary>
        public string DescriptionSanitized
        {
            get {
                // "" is the fallback argument, whereas AccountNameSanitized uses the raw name as
                // its fallback.
                return qbOnlineApiCSObject.MakeSafeString(m_IntuitAccount.Description, "");
            }
        }
        /// <summary>get the FullyQualifiedName</summary>
        public string FullyQualifiedName
        {
            get {
                return m_IntuitAccount.FullyQualifiedName;
            }
        }
        /// <summary>get the Name</summary>
        public string AccountName
        {
            get {
                return m_IntuitAccount.Name;
            }
            set {
                m_IntuitAccount.Name = value;
            }
        }
        /// <summary>get the Name</summary>
        public string AccountNameSanitized
        {
            get {
                // The raw name is passed as the fallback argument to MakeSafeString.
                return qbOnlineApiCSObject.MakeSafeString(m_IntuitAccount.Name, m_IntuitAccount.Name);
            }
        }
        /// <summary>get the ParentRef</summary>
        public string ParentRefID
        {
            get {
                // Empty when the account has no ParentRef; otherwise the referenced parent's Id
                // value.
                string r_val = string.Empty;
                if (m_IntuitAccount.ParentRef != null) {
                    r_val = m_IntuitAccount.ParentRef.Value;
                }
                return r_val;
            }
        }
        /// <summary>get the ParentName</summary>
        public string ParentFullName
        {
            get {
                // Derived from the fully qualified name and the SubAccount flag, not from
                // ParentRef.
                return qbOnlineApiCSObject.GetParentName(m_IntuitAccount.FullyQualifiedName, m_IntuitAccount.SubAccount);
            }
        }
        /// <summary>get the ParentName</summary>
        public string ParentFullNameSanitized
        {
            get {
                // Computes the same parent name as ParentFullName, then passes it through
                // MakeSafeString.
                string r_pName = qbOnlineApiCSObject.GetParentName(m_IntuitAccount.FullyQualifiedName, m_IntuitAccount.SubAccount);
                return qbOnlineApiCSObject.MakeSafeString(r_pName, r_pName);
            }
        }
        /// <summary>get the SubAccount</summary>
        public bool IsSubAccount
        {
            get {
                // Setting this changes only the flag; FullyQualifiedName and ParentRef stay as
                // they were, so ParentFullName reads the new flag against the old name.
                return m_IntuitAccount.SubAccount;
            }
            set {
                m_IntuitAccount.SubAccount = value;
            }
        }
        
    }
    //--------------------------------------------------------------------------
    internal class ReportDateRange
    {
        /// <summary>
        /// Both bounds are OLE Automation day numbers; bValidRange is set by the constructors and
        /// can later be cleared by the date getters.
        /// </summary>
        private double s_Date;
        private double e_Date;
        private bool bValidRange;
        /// <summary>dblStarting date</summary>
        public double dblStarting
        {
            get {
                return s_Date;
            }
        }
        /// <summary>dblEnding date</summary>
        public double dblEnding
        {
            get {
                return e_Date;
            }
        }
        /// <summary>IsRangeValid</summary>
        public bool IsRangeValid
        {
            get {
                return bValidRange;
            }
        }
        /// <summary>DateStarting</summary>
        public DateTime DateStarting
        {
            get {
                // On conversion failure this returns default(DateTime) and clears bValidRange, so
                // reading this property can change IsRangeValid.
                DateTime r_date = new DateTime();
                try {
                    r_date = DateTime.FromOADate(s_Date);
                }
                catch {
                    bValidRange = false;
                }
                return r_date;
            }
        }
        /// <summary>DateEnding</summary>
        public DateTime DateEnding
        {
            get {
                // Same conversion and failure handling as DateStarting, applied to the end bound.
                DateTime r_date = new DateTime();
                try {
                    r_date = DateTime.FromOADate(e_Date);
                }
                catch {
                    bValidRange = false;
                }
                return r_date;
            }
        }
        /// <summary>
        /// constructor with OA data
        /// </summary>
        /// <param name="v_sDate">double</param>
        /// <param name="v_eDate">double</param>
        /// <returns></returns>
        public ReportDateRange(double v_sDate, double v_eDate)
        {
            // Rejects a start later than the end (equal bounds pass), then rejects values
            // FromOADate cannot convert; the conversions are only probes and their results are
            // discarded.
            bool bDateOk = true;
            if ( v_sDate > v_eDate) {
                bDateOk = false;
            }
            if (bDateOk) {
                try {
                    DateTime.FromOADate(v_sDate);
                    DateTime.FromOADate(v_eDate);
                }
                catch {
                    bDateOk = false;
                }
            }
            if (bDateOk) {
                s_Date = v_sDate;
                e_Date = v_eDate;
            }
            else {
                // An invalid pair becomes the widest range; DateTime.MinValue.ToOADate() is 0, so
                // the start reads back as the OLE Automation zero date rather than
                // DateTime.MinValue.
                s_Date = DateTime.MinValue.ToOADate();
                e_Date = DateTime.MaxValue.ToOADate();
            }
            bValidRange = bDateOk;
        }
        /// <summary>
        /// constructor with DateTime data
        /// </summary>
        /// <param name="v_sDate">DateTime</param>
        /// <param name="v_eDate">DateTime</param>
        /// <returns></returns>
        public ReportDateRange(DateTime v_sDate, DateTime v_eDate)
        {
            // Same order check as the double constructor; a ToOADate failure falls through to the
            // same fallback.
            bool bDateOk = true;
            if (v_sDate > v_eDate) {
                bDateOk = false;
            }
            if (bDateOk) {
                try {
                    // If the start converts and the end throws, the stored start is overwritten by
                    // the fallback below, so a partial pair is never kept.
                    s_Date = v_sDate.ToOADate();
                    e_Date = v_eDate.ToOADate();
                }
                catch {
                    bDateOk = false;
                }
            }
            if (!bDateOk) {
                s_Date = DateTime.MinValue.ToOADate();
                e_Date = DateTime.MaxValue.ToOADate();
            }
            bValidRange = bDateOk;
        }
        /// <summary>
        /// ToString with IsRangeValid flag
        /// </summary>
        /// <param name="sDateFormat">DateTime.ToString(sDateFormat)</param>
        /// <returns></returns>
        public string ToString(string sDateFormat)
        {
            // Gives "[start ,end]" for a valid range and appends "False" when invalid; the getters
            // run before IsRangeValid is read, so a conversion failure here shows in the suffix.
            string dtStart = DateStarting.ToString(sDateFormat);
            string dtEnd = DateEnding.ToString(sDateFormat);
            string retRange = "[" + dtStart + " ," + dtEnd + "]" +
                              (IsRangeValid ? string.Empty : IsRangeValid.ToString());
            return retRange;
        }
    }

}
