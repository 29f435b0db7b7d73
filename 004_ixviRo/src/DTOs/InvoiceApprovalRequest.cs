/*
 * Request body for approving one invoice, built from InvoiceData or its EmergencyInvoiceData
 * subtype. The constructor converts string ids and codes to numbers, formats dates and times as
 * text, casts enums to ints and copies each item into InvoiceItem. MultiInvoiceApprovalRequest
 * groups these objects and sums their payment_amount and vat_amount. A value that fails to parse
 * throws calveMexInvalidParameter, so no half-built request escapes.
 */
using Newtonsoft.Json;
using System;
using System.Linq;

namespace ixviRo.DTOs
{
    internal class InvoiceApprovalRequest
    {
        public string invoice_id;
        public int invoice_type;
        public int vat_number;
        public int? union_vat_number;
        public int? authorized_company;
        public int? user_id;
        public string user_name;
        public string invoice_reference_number;
        public int customer_vat_number;
        public string customer_name;
        public short? customer_country_code;
        public string invoice_date;
        public string invoice_issuance_date;
        public string branch_id;
        public int accounting_software_number;
        public string client_software_key;
        public double amount_before_discount;
        public double discount;
        public double payment_amount;
        public double vat_amount;
        public double payment_amount_including_vat;
        public string invoice_note;
        public int action;
        public long? vehicle_license_number;
        public string phone_of_driver;
        public string arrival_date;
        public string estimated_arrival_time;
        public short? transition_location;
        public string delivery_address;
        public short? additional_information;
        public string additional_information_1;
        public string additional_information_2;
        /// <summary>
        /// Newtonsoft passes 50 to the NumericConverter constructor, and that converter writes and
        /// reads this field's JSON.
        /// </summary>
        [JsonConverter( typeof( NumericConverter ), 50 )]
        public string additional_information_3;
        /// <summary>
        /// Null when the source invoice has no items, never an empty array.
        /// </summary>
        public InvoiceItem[] Items;
        /// <summary>
        /// Set only for EmergencyInvoiceData; null for plain invoices.
        /// </summary>
        public string Emergency_Confirmation_Number;

        /// <summary>
        /// String ids are parsed to int, and invalid input throws calveMexInvalidParameter naming the
        /// field. Optional ids left blank stay null.
        /// </summary>
        public InvoiceApprovalRequest( InvoiceData invoice_data )
        {
            this.invoice_id = invoice_data.Invoice_ID;
            // Enum values are sent as their underlying ints, and Action below is sent the same
            // way.
            this.invoice_type = (int)invoice_data.Invoice_Type;
            // vat_number and customer_vat_number are required: null, empty or non-numeric text
            // throws.
            if (!int.TryParse(invoice_data.Vat_Number, out int temp1))
                throw new calveMexInvalidParameter("vat_number", invoice_data.Vat_Number);
            this.vat_number = temp1;
            // union_vat_number and authorized_company are skipped when null, empty or whitespace,
            // which leaves them null. Any other text must parse as an int: "  " gives null, "123"
            // gives 123 and "12a" throws.
            if (!string.IsNullOrWhiteSpace(invoice_data.Union_Vat_Number))
            {
                if (!int.TryParse(invoice_data.Union_Vat_Number, out int temp))
                    throw new calveMexInvalidParameter("union_vat_number", invoice_data.Union_Vat_Number);
                this.union_vat_number = temp;
            }
            if (!string.IsNullOrWhiteSpace(invoice_data.authorized_company))
            {
                if (!int.TryParse(invoice_data.authorized_company, out int temp))
                    throw new calveMexInvalidParameter(nameof(invoice_data.authorized_company), invoice_data.authorized_company);
                this.authorized_company = temp;
            }
            // user_id and customer_country_code are skipped only when null or empty.
            // Whitespace-only text reaches TryParse, fails and throws, so " " throws here but
            // would be null for authorized_company.
            if (!string.IsNullOrEmpty(invoice_data.user_id))
            {
                if (!int.TryParse(invoice_data.user_id, out int temp))
                    throw new calveMexInvalidParameter(nameof(invoice_data.user_id), invoice_data.user_id);
                this.user_id = temp;
            }
            this.user_name = invoice_data.user_name;
            this.invoice_reference_number = invoice_data.Invoice_Reference_Number;
            if (!int.TryParse(invoice_data.Customer_Vat_Number, out int temp3))
                throw new calveMexInvalidParameter("customer_vat_number", invoice_data.Customer_Vat_Number);
            this.customer_vat_number = temp3;
            this.customer_name = invoice_data.Customer_Name;
            if (!string.IsNullOrEmpty(invoice_data.customer_country_code))
            {
                // Any value that parses as a short, from -32768 to 32767, is accepted. This
                // exception carries only a message, not a field and value.
                if (!short.TryParse(invoice_data.customer_country_code, out short temp4))
                    throw new calveMexInvalidParameter("customer_country_code must be a three-digit number according to ISO 3166-1 Numeric standard.");
                this.customer_country_code = temp4;
            }
            // Dates are sent as yyyy-MM-dd text.
            this.invoice_date = invoice_data.Invoice_Date.ToString("yyyy-MM-dd");
            this.invoice_issuance_date = invoice_data.Invoice_Issuance_Date.ToString("yyyy-MM-dd");
            this.branch_id = invoice_data.Branch_ID;
            this.accounting_software_number = invoice_data.Accounting_Software_Number;
            this.client_software_key = invoice_data.Client_Software_key;
            // Amounts and texts are copied as given; no totals are recomputed or checked against
            // the items.
            this.amount_before_discount = invoice_data.Amount_Before_Discount;
            this.discount = invoice_data.Discount;
            this.payment_amount = invoice_data.Payment_Amount;
            this.vat_amount = invoice_data.VAT_Amount;
            this.payment_amount_including_vat = invoice_data.Payment_Amount_Including_VAT;
            this.invoice_note = invoice_data.Invoice_Note;
            this.action = (int)invoice_data.Action;
            this.vehicle_license_number = long.TryParse( invoice_data.Union_Vat_Number, out long temp5 ) ? temp5 : (long?)null;
            this.phone_of_driver = invoice_data.Phone_Of_Driver;
            // A missing arrival date or estimated time stays null instead of being formatted.
            this.arrival_date = invoice_data.Arrival_Date?.ToString("yyyy-MM-dd");
            this.estimated_arrival_time = invoice_data.Estimated_Arrival_Time?.ToString("HH:mm");
            this.transition_location = invoice_data.Transition_Location;
            this.delivery_address = invoice_data.Delivery_Address;
            this.additional_information = invoice_data.Additional_Information;
            this.additional_information_1 = invoice_data.additional_information_1;
            this.additional_information_2 = invoice_data.additional_information_2;
            this.additional_information_3 = invoice_data.additional_information_3;
            // Items keep their source order, and each keeps its own Index value.
            this.Items = invoice_data.Items.Count() == 0 ? null : invoice_data.Items.Select( ii => new InvoiceItem( ii ) ).ToArray();
            // The type test lets one constructor serve both regular and emergency invoices.
            this.Emergency_Confirmation_Number = invoice_data is EmergencyInvoiceData ? ( invoice_data as EmergencyInvoiceData ).Emergency_Confirmation_Number : null;
        }
        /// <summary>
        /// Item line copied field by field from InvoiceData.InvoiceItem, with Price_Per_unit going
        /// into Price_Per_Unit.
        /// </summary>
        public struct InvoiceItem
        {
            public int Index;
            public string Catalog_ID;
            public int Category;
            public string Description;
            public string Measure_Unit_Description;
            public double Quantity;
            public double Price_Per_Unit;
            public double Discount;
            public double Total_Amount;
            public double VAT_Rate;
            public double VAT_Amount;

            public InvoiceItem( InvoiceData.InvoiceItem invoiceItem )
            {
                this.Index = invoiceItem.Index;
                this.Catalog_ID = invoiceItem.Catalog_ID;
                this.Category = invoiceItem.Category;
                this.Description = invoiceItem.Description;
                this.Measure_Unit_Description = invoiceItem.Measure_Unit_Description;
                this.Quantity = invoiceItem.Quantity;
                this.Price_Per_Unit = invoiceItem.Price_Per_unit;
                this.Discount = invoiceItem.Discount;
                this.Total_Amount = invoiceItem.Total_Amount;
                this.VAT_Rate = invoiceItem.VAT_Rate;
                this.VAT_Amount = invoiceItem.VAT_Amount;
            }
        }
    }
}
