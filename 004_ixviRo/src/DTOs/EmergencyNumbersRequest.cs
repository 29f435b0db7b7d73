/*
 * Request body carrying only the VAT number for emergency numbers.
 */
using Newtonsoft.Json;

namespace ixviRo.DTOs
{
    public struct EmergencyNumbersRequest
    {
        public int Vat_Number;
    }
}
