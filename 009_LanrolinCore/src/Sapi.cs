/*
 * Holds a fax recipient's number and name, and declares enums that mirror SAPILib enumerations.
 * TypeIdentifier makes the runtime treat each enum as equivalent to the library type with that
 * scope and name, so the member values must stay the same as the library's.
 */
using System.Runtime.InteropServices;

namespace Lanrolin.Core
{
    public static class FaxHelper
    {
        /// <summary>
        /// As a mutable value type, each assignment or argument gets an independent copy, and both
        /// strings default to null.
        /// </summary>
        public struct FaxClientInfo
        {
            public string Number;

            public string RecipientName;
        }
    }
}
namespace SAPILib
{
    /// <summary>
    /// Members get implicit values from zero in declaration order: for example, DWORD is 1 and
    /// FUNC_PTR is 6. Inserting or reordering members changes these numbers.
    /// </summary>
    [TypeIdentifier("685c9055-ebae-4713-94f4-4b2d28c90b9e", "SAPILib.SAPI_ENUM_DATA_TYPE")]
    public enum SAPI_ENUM_DATA_TYPE
    {
        SAPI_ENUM_DATA_TYPE_NONE,
        SAPI_ENUM_DATA_TYPE_DWORD,
        SAPI_ENUM_DATA_TYPE_STR,
        SAPI_ENUM_DATA_TYPE_WSTR,
        SAPI_ENUM_DATA_TYPE_TIME,
        SAPI_ENUM_DATA_TYPE_UCHAR,
        SAPI_ENUM_DATA_TYPE_FUNC_PTR,
        SAPI_ENUM_DATA_TYPE_SAPI_FILE_TIME
    }
    /// <summary>
    /// NONE is 0, which is also the default value of any field of this type.
    /// </summary>
    [TypeIdentifier("685c9055-ebae-4713-94f4-4b2d28c90b9e", "SAPILib.SAPI_ENUM_EXTENDED_TIME_FORMAT")]
    public enum SAPI_ENUM_EXTENDED_TIME_FORMAT
    {
        SAPI_ENUM_EXTENDED_TIME_FORMAT_NONE,
        SAPI_ENUM_EXTENDED_TIME_FORMAT_GMT,
        SAPI_ENUM_EXTENDED_TIME_FORMAT_SYSTEM
    }
    [TypeIdentifier("685c9055-ebae-4713-94f4-4b2d28c90b9e", "SAPILib.SAPI_ENUM_FILE_TYPE")]
    public enum SAPI_ENUM_FILE_TYPE
    {
        SAPI_ENUM_FILE_NONE,
        SAPI_ENUM_FILE_WORD,
        SAPI_ENUM_FILE_ADOBE,
        SAPI_ENUM_FILE_TIFF,
        SAPI_ENUM_FILE_DETACHED,
        SAPI_ENUM_FILE_P7M,
        SAPI_ENUM_FILE_XML,
        SAPI_ENUM_FILE_OFFICE_XML_PACKAGE,
        SAPI_ENUM_FILE_INFOPATH_XML_FORM
    }
    [TypeIdentifier("685c9055-ebae-4713-94f4-4b2d28c90b9e", "SAPILib.SAPI_ENUM_GRAPHIC_IMAGE_FORMAT")]
    public enum SAPI_ENUM_GRAPHIC_IMAGE_FORMAT
    {
        SAPI_ENUM_GRAPHIC_IMAGE_NONE,
        SAPI_ENUM_GRAPHIC_IMAGE_PDF_LINE,
        SAPI_ENUM_GRAPHIC_IMAGE_PDF_BMP,
        SAPI_ENUM_GRAPHIC_IMAGE_BMP,
        SAPI_ENUM_GRAPHIC_IMAGE_BMP_B64,
        SAPI_ENUM_GRAPHIC_IMAGE_USER_DEFINED,
        SAPI_ENUM_GRAPHIC_IMAGE_PDF_BMP2
    }
    [TypeIdentifier("685c9055-ebae-4713-94f4-4b2d28c90b9e", "SAPILib.SAPI_ENUM_SIGNATURE_TYPE")]
    public enum SAPI_ENUM_SIGNATURE_TYPE
    {
        SAPI_ENUM_SIGNATURE_NONE,
        SAPI_ENUM_SIGNATURE_DIGITAL,
        SAPI_ENUM_SIGNATURE_E_HASH
    }
}
