/*
 * Declares the managed side of the certificate enrollment COM library's types that this program
 * uses: several flag and option enums and one distinguished-name interface. Each TypeIdentifier
 * attribute ties a type to the library's type by scope GUID and name, so the runtime can treat the
 * two as equivalent. Calls on the interface go through the COM vtable by position, so the order of
 * its members matters.
 */
namespace CERTENROLLLib {
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.TypeIdentifierAttribute("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.AlgorithmFlags")]
    public enum AlgorithmFlags {
        
        AlgorithmFlagsNone = 0,
        
        AlgorithmFlagsWrap = 1,
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("728AB303-217D-11DA-B2A4-000E7BBB2B09")]
    public interface IX500DistinguishedName {
        
        /// <summary>
        /// Holds the slot of Decode, the first member, which this program does not call.
        /// </summary>
        void _VtblGap1_1();
        
        /// <summary>
        /// Encode is reached through the second vtable slot only because the gap member comes
        /// before it. The name is marshalled as a BSTR. NameFlags defaults to
        /// XCN_CERT_NAME_STR_NONE (0), so callers may omit it. A failing HRESULT surfaces as an
        /// exception, because the method returns void.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        void Encode([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string strName, [System.Runtime.InteropServices.InAttribute()] X500NameFlags NameFlags = X500NameFlags.XCN_CERT_NAME_STR_NONE);
    }
    
    [System.Runtime.InteropServices.TypeIdentifierAttribute("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.InstallResponseRestrictionFlags")]
    public enum InstallResponseRestrictionFlags {
        
        AllowNone = 0,
        
        /// <summary>
        /// These values are single bits and can be combined with OR. For example,
        /// AllowUntrustedCertificate | AllowUntrustedRoot is 6.
        /// </summary>
        AllowNoOutstandingRequest = 1,
        
        AllowUntrustedCertificate = 2,
        
        AllowUntrustedRoot = 4,
    }
    
    [System.Runtime.InteropServices.TypeIdentifierAttribute("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.ObjectIdGroupId")]
    public enum ObjectIdGroupId {
        
        XCN_CRYPT_ANY_GROUP_ID = 0,
        
        XCN_CRYPT_HASH_ALG_OID_GROUP_ID = 1,
        
        XCN_CRYPT_ENCRYPT_ALG_OID_GROUP_ID = 2,
        
        XCN_CRYPT_PUBKEY_ALG_OID_GROUP_ID = 3,
        
        XCN_CRYPT_SIGN_ALG_OID_GROUP_ID = 4,
        
        XCN_CRYPT_RDN_ATTR_OID_GROUP_ID = 5,
        
        XCN_CRYPT_EXT_OR_ATTR_OID_GROUP_ID = 6,
        
        XCN_CRYPT_ENHKEY_USAGE_OID_GROUP_ID = 7,
        
        XCN_CRYPT_POLICY_OID_GROUP_ID = 8,
        
        XCN_CRYPT_TEMPLATE_OID_GROUP_ID = 9,
        
        XCN_CRYPT_LAST_OID_GROUP_ID = 10,
        
        /// <summary>
        /// The FIRST and LAST algorithm aliases share values with HASH (1) and SIGN (4), so the
        /// range 1 to 4 spans the hash, encrypt, public key and sign groups. Enum.ToString may
        /// print either name for a shared value.
        /// </summary>
        XCN_CRYPT_FIRST_ALG_OID_GROUP_ID = 1,
        
        XCN_CRYPT_LAST_ALG_OID_GROUP_ID = 4,
        
        /// <summary>
        /// The low 16 bits (mask 65535) hold the group id. The higher bits carry the flags below.
        /// </summary>
        XCN_CRYPT_GROUP_ID_MASK = 65535,
        
        XCN_CRYPT_OID_PREFER_CNG_ALGID_FLAG = 1073741824,
        
        /// <summary>
        /// -2147483648 is the sign bit 0x80000000, written as a negative number because the enum's
        /// underlying type is int.
        /// </summary>
        XCN_CRYPT_OID_DISABLE_SEARCH_DS_FLAG = -2147483648,
        
        /// <summary>
        /// 268369920 is 0x0FFF0000, which covers bits 16 to 27. Shifting a bit length of 2048 left
        /// by 16 gives 134217728, which falls inside this mask.
        /// </summary>
        XCN_CRYPT_OID_INFO_OID_GROUP_BIT_LEN_MASK = 268369920,
        
        XCN_CRYPT_OID_INFO_OID_GROUP_BIT_LEN_SHIFT = 16,
        
        XCN_CRYPT_KEY_LENGTH_MASK = 268369920,
    }
    
    [System.Runtime.InteropServices.TypeIdentifierAttribute("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.ObjectIdPublicKeyFlags")]
    public enum ObjectIdPublicKeyFlags {
        
        XCN_CRYPT_OID_INFO_PUBKEY_ANY = 0,
        
        /// <summary>
        /// This is the sign bit again, as in ObjectIdGroupId.
        /// </summary>
        XCN_CRYPT_OID_INFO_PUBKEY_SIGN_KEY_FLAG = -2147483648,
        
        XCN_CRYPT_OID_INFO_PUBKEY_ENCRYPT_KEY_FLAG = 1073741824,
    }
    
    [System.Runtime.InteropServices.TypeIdentifierAttribute("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.PFXExportOptions")]
    public enum PFXExportOptions {
        
        /// <summary>
        /// Only one of these is passed at a time, since the values count up rather than being bits.
        /// </summary>
        PFXExportEEOnly = 0,
        
        PFXExportChainNoRoot = 1,
        
        PFXExportChainWithRoot = 2,
    }
    
    [System.Runtime.InteropServices.TypeIdentifierAttribute("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.X500NameFlags")]
    public enum X500NameFlags {
        
        XCN_CERT_NAME_STR_NONE = 0,
        
        /// <summary>
        /// Values 1 to 4 form a code rather than bits. Because 3 equals 1 | 2, OR-ing two formats
        /// gives a different format.
        /// </summary>
        XCN_CERT_SIMPLE_NAME_STR = 1,
        
        XCN_CERT_OID_NAME_STR = 2,
        
        XCN_CERT_X500_NAME_STR = 3,
        
        XCN_CERT_XML_NAME_STR = 4,
        
        /// <summary>
        /// From here on, each flag is a single high bit that is OR-ed onto a format. For example,
        /// XCN_CERT_X500_NAME_STR | XCN_CERT_NAME_STR_SEMICOLON_FLAG is 1073741827.
        /// </summary>
        XCN_CERT_NAME_STR_SEMICOLON_FLAG = 1073741824,
        
        XCN_CERT_NAME_STR_NO_PLUS_FLAG = 536870912,
        
        XCN_CERT_NAME_STR_NO_QUOTING_FLAG = 268435456,
        
        XCN_CERT_NAME_STR_CRLF_FLAG = 134217728,
        
        XCN_CERT_NAME_STR_COMMA_FLAG = 67108864,
        
        XCN_CERT_NAME_STR_REVERSE_FLAG = 33554432,
        
        XCN_CERT_NAME_STR_FORWARD_FLAG = 16777216,
        
        XCN_CERT_NAME_STR_DISABLE_IE4_UTF8_FLAG = 65536,
        
        XCN_CERT_NAME_STR_ENABLE_T61_UNICODE_FLAG = 131072,
        
        XCN_CERT_NAME_STR_ENABLE_UTF8_UNICODE_FLAG = 262144,
        
        XCN_CERT_NAME_STR_FORCE_UTF8_DIR_STR_FLAG = 524288,
        
        XCN_CERT_NAME_STR_DISABLE_UTF8_DIR_STR_FLAG = 1048576,
        
        XCN_CERT_NAME_STR_ENABLE_PUNYCODE_FLAG = 2097152,
    }
    
    [System.Runtime.InteropServices.TypeIdentifierAttribute("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.X509CertificateEnrollmentContext")]
    public enum X509CertificateEnrollmentContext {
        
        /// <summary>
        /// Numbering starts at 1, so default(X509CertificateEnrollmentContext), which is 0, names
        /// no member.
        /// </summary>
        ContextUser = 1,
        
        ContextMachine = 2,
        
        ContextAdministratorForceMachine = 3,
    }
    
    [System.Runtime.InteropServices.TypeIdentifierAttribute("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.X509KeySpec")]
    public enum X509KeySpec {
        
        XCN_AT_NONE = 0,
        
        XCN_AT_KEYEXCHANGE = 1,
        
        XCN_AT_SIGNATURE = 2,
    }
    
    [System.Runtime.InteropServices.TypeIdentifierAttribute("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.X509PrivateKeyExportFlags")]
    public enum X509PrivateKeyExportFlags {
        
        /// <summary>
        /// These are single-bit flags that combine with OR. For example, ALLOW_EXPORT |
        /// ALLOW_ARCHIVING is 5.
        /// </summary>
        XCN_NCRYPT_ALLOW_EXPORT_NONE = 0,
        
        XCN_NCRYPT_ALLOW_EXPORT_FLAG = 1,
        
        XCN_NCRYPT_ALLOW_PLAINTEXT_EXPORT_FLAG = 2,
        
        XCN_NCRYPT_ALLOW_ARCHIVING_FLAG = 4,
        
        XCN_NCRYPT_ALLOW_PLAINTEXT_ARCHIVING_FLAG = 8,
    }
}
