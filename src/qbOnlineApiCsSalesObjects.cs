/*
 * Wraps an Intuit TaxCode with equality and hashing based only on its Id string, so a wrapper
 * built from just an integer Id can look up full tax codes in hash collections. Its read-only
 * properties pass through name and description and report Active as text. TxnTypeName is an
 * immutable name and number pair fixed at construction.
 */
using System;

using Intuit.Ipp.Data;

namespace qbOnlineApiNamespace
{
    //--------------------------------------------------------------------------
    public class SimpleTaxCode : System.IEquatable<SimpleTaxCode>
    {
        //-----------------------------------------------------------------------
        // basic data
        private TaxCode m_IntuitTaxCode = null;
        // constructor
        /// <summary>Construct a SimpleTaxCode object</summary>
        /// <param name="v_IntuitTaxCode">Intuit.Ipp.Data.TaxCode</param>
        /// <returns></returns>
        public SimpleTaxCode(TaxCode v_IntuitTaxCode)
        {
            // Stores the tax code as given; the Id-based members need its Id to be non-null.
            m_IntuitTaxCode = v_IntuitTaxCode;
        }
        public SimpleTaxCode(int v_taxID)
        {
            // Creates an empty TaxCode carrying only the Id, enough for equality and hash lookups.
            m_IntuitTaxCode = new TaxCode();
            m_IntuitTaxCode.Id = v_taxID.ToString();
        }

        // ToString for combo reference
        /// <summary>ToString</summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Id and Name are joined without a separator, so Id "5" and Name "Tax" give "5Tax".
            return m_IntuitTaxCode.Id + m_IntuitTaxCode.Name;
        }

        //-----------------------------------------------------------------------
        // Classically implement a type-safe object
        /// <summary>
        /// Will be called as needed in the Dictionary Find routines to match two tax codes.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Accepts either wrapper or raw TaxCode; any other type is unequal.
            if (obj == null) return false;
            SimpleTaxCode objAsSimpleTaxCode = obj as SimpleTaxCode;
            if (objAsSimpleTaxCode == null) {
                TaxCode objAsIntuitTaxCode = obj as TaxCode;
                if (objAsIntuitTaxCode == null) {
                    return false;
                }
                return Equals(objAsIntuitTaxCode);
            }
            else {
                return Equals(objAsSimpleTaxCode);
            }
        }
        /// <summary>
        /// <see cref="qbOnlineApiNamespace.SimpleTaxCode"/>
        /// </summary>
        public bool Equals(SimpleTaxCode v_TaxCode)
        {
            if (v_TaxCode == null) return false;
            // Ordinal, case-sensitive Id comparison; this instance's Id must be non-null.
            return (m_IntuitTaxCode.Id.Equals(v_TaxCode.m_IntuitTaxCode.Id));
        }
        public bool Equals(TaxCode v_IntuitTaxCode)
        {
            if (v_IntuitTaxCode == null) return false;
            return (m_IntuitTaxCode.Id.Equals(v_IntuitTaxCode.Id));
        }
        /// <summary>GetHashCode</summary>
        public override int GetHashCode()
        {
            // The Id must parse as a 32-bit integer or this throws; a null Id hashes to 0.
            return Convert.ToInt32(m_IntuitTaxCode.Id);
        }

        // basic data members wrapper in Pascal style
        /// <summary>InternalID</summary>
        public string InternalID
        {
            get {
                return m_IntuitTaxCode.Id;
            }
        }
        /// <summary>IDName</summary>
        public string TaxCodeName
        {
            get {
                return m_IntuitTaxCode.Name;
            }
        }
        /// <summary>IDActive</summary>
        public string IsActive
        {
            get {
                // Returns the lowercase strings "true" or "false" rather than a bool.
                string r_str = "true";
                if (!m_IntuitTaxCode.Active) {
                    r_str = "false";
                }
                return r_str;
            }
        }

        /// <summary>IDTaxCodeDesc</summary>
        public string TaxCodeDesc
        {
            get {
                return m_IntuitTaxCode.Description;
            }
        }
    }    
    //--------------------------------------------------------------------------
    public class TxnTypeName
    {
        /// <summary>
        /// Both fields are set only by the constructor, so each instance is immutable.
        /// </summary>
        string txn_TypeName;
        int txn_TypeID;

        /// <summary>TXNTypeName</summary>
        public string TXNTypeName
        {
            get {
                return txn_TypeName;
            }
        }
        public int TXNTypeID
        {
            get {
                return txn_TypeID;
            }
        }

        public TxnTypeName(string vName, int iId)
        {
            txn_TypeName = vName;
            txn_TypeID = iId;
        }
    }
}
