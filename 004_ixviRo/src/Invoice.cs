using System;
using System.Collections.Generic;

namespace ixviRo
{
    /// <summary>
    /// Invoice record sent for reporting; the enum values below are the document codes, not
    /// ordinals.
    /// </summary>
    public class InvoiceData
    {
        /// <summary>
        /// סוג החשבונית
        /// </summary>
        public enum InvoiceType
        {
            /// <summary>
            /// חשבונית עסקה
            /// </summary>
            DealInvoice = 300,

            /// <summary>
            /// חשבונית מס
            /// </summary>
            TaxInvoice = 305,

            /// <summary>
            /// חשבונית מרובת משלוחים
            /// </summary>
            MultiShipmentInvoice = 310,

            /// <summary>
            /// חשבונית מס / קבלה
            /// </summary>
            PaymentInvoice = 320,

            /// <summary>
            /// חשבונית זיכוי
            /// </summary>
            CreditInvoice = 330,

            /// <summary>
            /// הזמנה
            /// </summary>
            Proforma = 332,

            /// <summary>
            /// חשבונית מס עבור הגורם שפעל  כשליח
            /// </summary>
            AgentInvoice = 345,

            /// <summary>
            /// מסמך הנה"ח
            /// </summary>
            JournalEntry = 348
        }

        /// <summary>
        /// Values are codes with gaps (0, 3, 4); changing them changes the reported action.
        /// </summary>
        public enum ActionType
        {
            /// <summary>
            /// הפקת מס
            /// </summary>
            SalesTax = 0,

            /// <summary>
            /// Self Issued Invoice עסקת חוץ
            /// </summary>
            ReverseCharge = 3,

            /// <summary>
            /// מסמך בטיוטה
            /// </summary>
            Proforma = 4
        }

        /// <summary>
        /// A value type held in Items, so changing a fetched item alters only a copy; replace the
        /// element instead.
        /// </summary>
        public struct InvoiceItem
        {
            /// <summary>
            /// מספר שורה
            /// </summary>
            public int Index { get; set; }

            /// <summary>
            /// מק"ט
            /// </summary>
            public string Catalog_ID { get; set; }

            /// <summary>
            /// קוד סיווג
            /// </summary>
            public int Category { get; set; }

            /// <summary>
            /// תיאור פריט
            /// </summary>
            public string Description { get; set; }

            /// <summary>
            /// תיאור יחידת מידה
            /// </summary>
            public string Measure_Unit_Description { get; set; }

            /// <summary>
            /// כמות הפריט
            /// </summary>
            public double Quantity { get; set; }

            /// <summary>
            /// מחיר ליחידה
            /// </summary>
            public double Price_Per_unit { get; set; }

            /// <summary>
            /// הנחת  שורת פריט
            /// </summary>
            public double Discount { get; set; }

            /// <summary>
            /// סכום כולל
            /// </summary>
            public double Total_Amount { get; set; }

            /// <summary>
            /// שיעור מע"מ  
            /// </summary>
            public double VAT_Rate { get; set; }

            /// <summary>
            /// סכום מע"מ  
            /// </summary>
            public double VAT_Amount { get; set; }
        }

        /// <summary>
        /// מספר חשבונית
        /// </summary>
        public string Invoice_ID { get; set; }

        /// <summary>
        /// סוג חשבונית
        /// </summary>
        public InvoiceType Invoice_Type { get; set; }

        /// <summary>
        /// הפקת מס/עסקת חוץ
        /// </summary>
        public ActionType Action { get; set; }

        /// <summary>
        /// מספר ח.פ
        /// </summary>
        public string Vat_Number { get; set; }

        /// <summary>
        /// מספר עוסק מנפיק
        /// </summary>
        public string Union_Vat_Number { get; set; }

        /// <summary>
        /// מספר עוסק מורשה
        /// </summary>
        public string authorized_company { get; set; }

        /// <summary>
        /// รหัสผู้ใช้งาน
        /// </summary>
        public string user_id { get; set; }

        /// <summary>
        /// ชื่อผู้ใช้งาน
        /// </summary>
        public string user_name { get; set; }

        /// <summary>
        /// מספר הפניה
        /// </summary>
        public string Invoice_Reference_Number { get; set; }

        /// <summary>
        /// מספר עוסק של הלקוח
        /// </summary>
        public string Customer_Vat_Number { get; set; }

        /// <summary>
        /// שם הלקוח
        /// </summary>
        public string Customer_Name { get; set; }

        /// <summary>
        /// קוד מדינת הלקוח
        /// </summary>
        public string customer_country_code { get; set; }

        /// <summary>
        /// תאריך חשבונית
        /// </summary>
        public DateTime Invoice_Date { get; set; }

        /// <summary>
        /// תאריך הפקת חשבונית
        /// </summary>
        public DateTime Invoice_Issuance_Date { get; set; }

        /// <summary>
        /// מזהה סניף
        /// </summary>
        public string Branch_ID { get; set; }

        /// <summary>
        /// מספר רישום תוכנת הנהלת החשבונות
        /// </summary>
        public int Accounting_Software_Number { get; set; }

        /// <summary>
        /// מפתח תוכנת הלקוח
        /// </summary>
        public string Client_Software_key { get; set; }

        /// <summary>
        /// סה"כ לפני הנחה
        /// </summary>
        public double Amount_Before_Discount { get; set; }

        /// <summary>
        /// סך הנחה
        /// </summary>
        public double Discount { get; set; }

        /// <summary>
        /// סכום העסקה ללא מע"מ
        /// </summary>
        public double Payment_Amount { get; set; }

        /// <summary>
        /// סכום מע"מ
        /// </summary>
        public double VAT_Amount { get; set; }

        /// <summary>
        /// סה"כ כולל מע"מ
        /// </summary>
        public double Payment_Amount_Including_VAT { get; set; }

        /// <summary>
        /// הערה לחשבונית
        /// </summary>
        public string Invoice_Note { get; set; }

        /// <summary>
        /// רשימת פריטי החשבונית
        /// </summary>
        public ICollection<InvoiceItem> Items { get; set; } = new List<InvoiceItem>();

        /// <summary>
        /// מספר רכב
        /// </summary>
        public string Vehicle_License_Number { get; set; }

        /// <summary>
        /// טלפון של הנהג
        /// </summary>
        public string Phone_Of_Driver { get; set; }

        /// <summary>
        /// תאריך הגעה משוער
        /// </summary>
        public DateTime? Arrival_Date { get; set; }

        /// <summary>
        /// שעת הגעה משוערת
        /// </summary>
        public DateTime? Estimated_Arrival_Time { get; set; }

        /// <summary>
        /// מקום מעבר 
        /// </summary>
        public short? Transition_Location { get; set; }

        /// <summary>
        /// כתובת מסירת המשלוח
        /// </summary>
        public string Delivery_Address { get; set; }

        /// <summary>
        /// קוד מידע נוסף
        /// </summary>
        public short? Additional_Information { get; set; }

        /// <summary>
        /// מידע נוסף
        /// </summary>
        public string additional_information_1 { get; set; }

        /// <summary>
        /// מידע נוסף
        /// </summary>
        public string additional_information_2 { get; set; }

        /// <summary>
        /// מידע נוסף
        /// </summary>
        public string additional_information_3 { get; set; }
    }

    /// <summary>
    /// Same fields as a regular invoice plus the reference number of the emergency approval.
    /// </summary>
    public class EmergencyInvoiceData : InvoiceData
    {
        /// <summary>
        /// מספר אסמכתא של אישור חירום
        /// </summary>
        public string Emergency_Confirmation_Number { get; set; }
    }
}
