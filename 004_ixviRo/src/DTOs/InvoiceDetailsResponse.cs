/*
 * Reply carrying one invoice's details, which ToInvoiceData rebuilds into an InvoiceData. The
 * reply counts as valid only when it has a positive customer VAT number. The conversion turns
 * numbers back into strings, parses the date text, casts the invoice type to the enum and fills
 * missing item values with zero.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace ixviRo.DTOs
{
    public struct InvoiceDetailsResponse : IResponse
    {
        public InvoiceDetails Message;

        /// <summary>
        /// A body without Message leaves Customer_VAT_Number at 0, so it fails this check.
        /// </summary>
        bool IResponse.IsValid => this.Message.Customer_VAT_Number > 0;

        /// <summary>
        /// Only the fields present in the reply are set; the rest of InvoiceData keeps the values a
        /// new instance starts with.
        /// </summary>
        public InvoiceData ToInvoiceData()
        {
            var data = new InvoiceData();
            data.Invoice_Type = (InvoiceData.InvoiceType)this.Message.Invoice_Type;
            data.Vat_Number = this.Message.Vat_Number.ToString();
            // Union_Vat_Number is assigned only when present, e.g. 12345 becomes "12345".
            if ( this.Message.Union_Vat_Number.HasValue )
            {
                data.Union_Vat_Number = this.Message.Union_Vat_Number.ToString();
            }
            data.Invoice_Reference_Number = this.Message.Invoice_Reference_Number;
            data.Customer_Vat_Number = this.Message.Customer_VAT_Number.ToString();
            data.Customer_Name = this.Message.Customer_Name;
            // DateTime.Parse uses the current culture and throws on null or unparseable text.
            data.Invoice_Date = System.DateTime.Parse( this.Message.Invoice_Date );
            data.Invoice_Issuance_Date = System.DateTime.Parse( this.Message.Invoice_Issuance_Date );
            data.Amount_Before_Discount = this.Message.Amount_Before_Discount;
            data.Discount = this.Message.Discount;
            data.Payment_Amount = this.Message.Payment_Amount;
            data.VAT_Amount = this.Message.VAT_Amount;
            data.Payment_Amount_Including_VAT = this.Message.Payment_Amount_Including_VAT;
            data.Invoice_Note = this.Message.Invoice_Note;
            // Items must not be null, since Any throws on null; an empty list leaves data.Items
            // unassigned.
            if ( this.Message.Items.Any() )
            {
                // Missing item values become 0 through GetValueOrDefault, e.g. a null Quantity
                // becomes 0.0.
                data.Items = this.Message.Items.Select( item => new InvoiceData.InvoiceItem {
                    Index = item.Index.GetValueOrDefault(),
                    Catalog_ID = item.Catalog_ID,
                    Category = item.Category.GetValueOrDefault(),
                    Description = item.Description,
                    Discount = item.Discount.GetValueOrDefault(),
                    Measure_Unit_Description = item.Measure_Unit_Description,
                    Quantity = item.Quantity.GetValueOrDefault(),
                    Price_Per_unit = item.Price_Per_Unit.GetValueOrDefault(),
                    Total_Amount = item.Total_Amount.GetValueOrDefault(),
                    VAT_Rate = item.VAT_Rate.GetValueOrDefault(),
                    VAT_Amount = item.VAT_Amount.GetValueOrDefault()
                } ).ToArray();
            }
            return data;
        }

        /// <summary>
        /// Invoice fields as the reply sends them, with the dates still as text.
        /// </summary>
        public struct InvoiceDetails
        {
            public int Invoice_Type;
            public int Vat_Number;
            public int? Union_Vat_Number;
            public string Invoice_Reference_Number;
            public int Customer_VAT_Number;
            public string Customer_Name;
            public string Invoice_Date;
            public string Invoice_Issuance_Date;
            public double Amount_Before_Discount;
            public double Discount;
            public double Payment_Amount;
            public double VAT_Amount;
            public double Payment_Amount_Including_VAT;
            public string Invoice_Note;
            public IEnumerable<InvoiceItem> Items;

            /// <summary>
            /// Every item field is nullable, so absent values stay distinct from zero until the
            /// conversion.
            /// </summary>
            public struct InvoiceItem
            {
                public int? Index;
                public string Catalog_ID;
                public int? Category;
                public string Description;
                public string Measure_Unit_Description;
                public double? Quantity;
                public double? Price_Per_Unit;
                public double? Discount;
                public double? Total_Amount;
                public double? VAT_Rate;
                public double? VAT_Amount;
            }
        }
    }
}
