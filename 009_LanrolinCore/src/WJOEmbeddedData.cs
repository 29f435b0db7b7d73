/*
 * Collects invoice-style field data for each document in a job and writes it into a PDF's catalog
 * as JSON. Field sets are kept in a sorted list keyed by the page where each document starts. The
 * shared static curdocindex, raised through SetIndex, decides when a write first opens a new set.
 * Every writer works on the set with the highest start page: SetField replaces a field with one
 * value, AddRowFieldValue appends one value to a column, and FromSQL replaces whole columns from a
 * table. DoEmbedData then serializes a page range, encrypts it when CatalogPass is set, and stores
 * it in the PDF under CatalogKey.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Lanrolin.Core.Helpers;

namespace Lanrolin.Core
{
    /// <summary>
    /// Each instance holds its own field sets, but curdocindex is shared by every instance, so
    /// SetIndex or a new instance changes which set the next write opens for all of them.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class WJOEmbeddedData : LanrolinJobObject
    {
        /// <summary>
        /// Keyed by start page; each value maps a field code to its strings, one for a plain field
        /// and one per row for a column field. Keys.Last() is the highest start page, the set every
        /// writer targets.
        /// </summary>
        private SortedList<int, Dictionary<string, List<string>>> datas;

        /// <summary>
        /// Codes seeded into every new set by New. The first ten are written as single values by
        /// the Set wrappers, and the last six as row columns by the AddRow wrappers.
        /// </summary>
        private const string CodeInvoiceNumber = "InvoiceNumber";
        private const string CodeInvoiceDate   = "InvoiceDate";
        private const string CodeVatNumber     = "VatNumber";
        private const string CodeClientVatNumber = "ClientVatNumber";
        private const string CodeSumBeforeVat  = "SumBeforeVat";
        private const string CodeGeneralDiscount = "GeneralDiscount";
        private const string CodeSumAfterDiscount = "SumAfterDiscount";
        private const string CodeSumVat        = "SumVat";
        private const string CodeTotalSum      = "TotalSum";
        private const string CodeAllocationNumber = "AllocationNumber";
        private const string CodeItem          = "Item";
        private const string CodeDescription  = "Description";
        private const string CodeQty            = "Qty";
        private const string CodeUnitPrice      = "UnitPrice";
        private const string CodeDiscount       = "Discount";
        private const string CodeItemSum        = "ItemSum";

        public WJOEmbeddedData(JobControl Ctl)
            : base(Ctl)
        {
            // Page 1 is seeded here so the writers and DoEmbedData always find at least one key,
            // because Keys.Last() throws InvalidOperationException on an empty list.
            this.datas = new SortedList<int, Dictionary<string, List<string>>>();
            // Resets the shared index for every instance, not just this one.
            curdocindex = 1;
            this.New(1);
        }

        public static bool Include { get { return true; } }
        public static string ObjectName { get { return "EmbeddedData"; } }

        public static void SetIndex(int Page)
        {
            // Only raises the index. After SetIndex(4), a call to SetIndex(2) leaves 4, and the
            // next write opens a set at 4 if no set starts that high.
            if (Page > curdocindex)
            {
                curdocindex = Page;
            }
        }

        /// <summary>
        /// Static, so every instance in the process shares one current document index. Each new
        /// instance resets it to 1 and SetIndex only ever raises it.
        /// </summary>
        private static int curdocindex = 1;

        public string CatalogKey { get; set; }
        public string CatalogPass { get; set; }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Page)")]
        [Tooltip("EmbeddedData.New(Int Page)", "Create a new set of embedded data for the document starting at <Page>.")]
        public void New(int page)
        {
            // The constructor already created page 1, so New(1) does nothing. For any other page
            // that already has a set, SortedList.Add throws ArgumentException.
            if (page == 1 && this.datas.ContainsKey(1)) return;
            this.datas.Add(page, new Dictionary<string, List<string>>()
            {
                { CodeInvoiceNumber, new List<string>() },
                { CodeInvoiceDate, new List<string>() },
                { CodeVatNumber, new List<string>() },
                { CodeClientVatNumber, new List<string>() },
                { CodeSumBeforeVat, new List<string>() },
                { CodeGeneralDiscount, new List<string>() },
                { CodeSumAfterDiscount, new List<string>() },
                { CodeSumVat, new List<string>() },
                { CodeTotalSum, new List<string>() },
                { CodeAllocationNumber, new List<string>() },
                { CodeItem, new List<string>() },
                { CodeDescription, new List<string>() },
                { CodeQty, new List<string>() },
                { CodeUnitPrice, new List<string>() },
                { CodeDiscount, new List<string>() },
                { CodeItemSum, new List<string>() },
            });
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Key, Value)")]
        [Tooltip("EmbeddedData.SetField(String Code, String Value)", "Sets the value of an embedded data field for the current document.")]
        public void SetField(String Key, String Value)
        {
            // Opens a set for curdocindex only when it is above every existing start page. With
            // sets at 1 and 5 and curdocindex 3, the value goes into set 5, because the write
            // always targets the last key.
            if (curdocindex > datas.Keys.Last())
            {
                this.New(curdocindex);
            }

            var index = datas.Last().Key;
            var dict = datas.Last().Value;
            // The same dictionary is removed and added back under the same key, so the set keeps
            // its position in the sorted list.
            this.datas.Remove(index);
            // Replaces any earlier values with a single one. A key outside the seeded codes is
            // added as a new field.
            dict[Key] = new List<string> { Value };
            this.datas.Add(index, dict);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Key, Value)")]
        [Tooltip("EmbeddedData.AddRowFieldValue(String Code, String Value)", "Adds an additional value to an embedded column field for the current document.")]
        public void AddRowFieldValue(String Key, String Value)
        {
            if (curdocindex > datas.Keys.Last())
            {
                this.New(curdocindex);
            }

            var index = datas.Last().Key;
            var dict = datas.Last().Value;
            this.datas.Remove(index);
            // Appends, so repeated calls build a column row by row: three AddRowQty calls give Qty
            // three values in call order. Nothing keeps the columns the same length as each other.
            if (dict.ContainsKey(Key))
            {
                dict[Key].Add(Value);
            }
            else
            {
                dict[Key] = new List<string> { Value };
            }
            this.datas.Add(index, dict);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(RecordSet)")]
        [Tooltip("EmbeddedData.FromSQL(Table RecordSet)", "Embeds the values in the provided recordset onto the current document.\nUse SQL.GetTable to supply the recordset.")]
        public void FromSQL(DataTable Table)
        {
            if (curdocindex > datas.Keys.Last())
            {
                this.New(curdocindex);
            }

            var index = datas.Last().Key;
            var dict = datas.Last().Value;
            this.datas.Remove(index);
            // Each column replaces the field with the same name, holding one string per row in row
            // order. Fields that no column names keep their values. A DBNull cell becomes an empty
            // string through ToString.
            for (int i = 0; i < Table.Columns.Count; i++)
            {
                var columnname = Table.Columns[i].ColumnName;
                dict.Remove(columnname);
                dict[columnname] = new List<string>();
                for (int j = 0; j < Table.Rows.Count; j++)
                {
                    dict[columnname].Add(Table.Rows[j][i].ToString());
                }
            }
            this.datas.Add(index, dict);
        }

        /// <summary>
        /// The Set wrappers fix the field code so scripts need not spell it. Each one follows
        /// SetField's rules for which set receives the value.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.SetInvoiceNumber(String Value)", "Sets the value of the embedded InvoiceNumber for the current document.")]
        public void SetInvoiceNumber(String Value)
        {
            this.SetField(CodeInvoiceNumber, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.SetInvoiceDate(String Value)", "Sets the value of the embedded InvoiceDate for the current document.")]
        public void SetInvoiceDate(String Value)
        {
            this.SetField(CodeInvoiceDate, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.SetVatNumber(String Value)", "Sets the value of the embedded VatNumber for the current document.")]
        public void SetVatNumber(String Value)
        {
            this.SetField(CodeVatNumber, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.SetClientVatNumber(String Value)", "Sets the value the embedded ClientVatNumber for the current document.")]
        public void SetClientVatNumber(String Value)
        {
            this.SetField(CodeClientVatNumber, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.SetSumBeforeVat(String Value)", "Sets the value of the embedded SumBeforeVat for the current document.")]
        public void SetSumBeforeVat(String Value)
        {
            this.SetField(CodeSumBeforeVat, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.SetGeneralDiscount(String Value)", "Sets the value of the embedded GeneralDiscount for the current document.")]
        public void SetGeneralDiscount(String Value)
        {
            this.SetField(CodeGeneralDiscount, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.SetSumAfterDiscount(String Value)", "Sets the value of the embedded SumAfterDiscount for the current document.")]
        public void SetSumAfterDiscount(String Value)
        {
            this.SetField(CodeSumAfterDiscount, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.SetSumVat(String Value)", "Sets the value of the embedded SumVat for the current document.")]
        public void SetSumVat(String Value)
        {
            this.SetField(CodeSumVat, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.SetTotalSum(String Value)", "Sets the value of the embedded TotalSum for the current document.")]
        public void SetTotalSum(String Value)
        {
            this.SetField(CodeTotalSum, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.SetAllocationNumber(String Value)", "Sets the value of the embedded AllocationNumber for the current document.")]
        public void SetAllocationNumber(String Value)
        {
            this.SetField(CodeAllocationNumber, Value);
        }

        /// <summary>
        /// The AddRow wrappers append through AddRowFieldValue, so each value lands in the set with
        /// the highest start page.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.AddRowItem(String Value)", "Adds an additional value to the embedded Item Column for the current document.")]
        public void AddRowItem(String Value)
        {
            this.AddRowFieldValue(CodeItem, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.AddRowDescription(String Value)", "Adds an additional value to the embedded Description Column for the current document.")]
        public void AddRowDescription(String Value)
        {
            this.AddRowFieldValue(CodeDescription, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.AddRowQty(String Value)", "Adds an additional value to the embedded Qty Column for the current document.")]
        public void AddRowQty(String Value)
        {
            this.AddRowFieldValue(CodeQty, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.AddRowUnitPrice(String Value)", "Adds an additional value to the embedded UnitPrice Column for the current document.")]
        public void AddRowUnitPrice(String Value)
        {
            this.AddRowFieldValue(CodeUnitPrice, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.AddRowDiscount(String Value)", "Adds an additional value to the embedded Discount Column for the current document.")]
        public void AddRowDiscount(String Value)
        {
            this.AddRowFieldValue(CodeDiscount, Value);
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Value)")]
        [Tooltip("EmbeddedData.AddRowItemSum(String Value)", "Adds an additional value to the embedded ItemSum Column for the current document.")]
        public void AddRowItemSum(String Value)
        {
            this.AddRowFieldValue(CodeItemSum, Value);
        }

        public void DoEmbedData(string pdf, int pageFrom, int pageTo)
        {
            // A pageTo of zero or less means the range runs up to the highest start page.
            if (pageTo <= 0)
            {
                pageTo = datas.Keys.Last();
            }

            var json = new Newtonsoft.Json.Linq.JArray();
            for (int i = pageFrom; i <= pageTo; i++)
            {
                // Pages without a set are skipped, so only start pages produce entries.
                if (datas.ContainsKey(i) && datas[i].Count > 0)
                {
                    // Page numbers are relative to pageFrom: with pageFrom 3, a set at page 4 is
                    // written as page 2.
                    var index = i - pageFrom + 1;
                    json.Add(new Newtonsoft.Json.Linq.JObject()
                    {
                        { "page", index },
                        { "fields", new Newtonsoft.Json.Linq.JArray(
                            datas[i].Select(kvp => new Newtonsoft.Json.Linq.JObject()
                            {
                                { "key", kvp.Key },
                                { "value", new Newtonsoft.Json.Linq.JArray(kvp.Value) }
                            })
                        ) }
                    });
                }
            }

            // Compact JSON such as [{"page":1,"fields":[{"key":"Qty","value":["2","1"]}]}]. When
            // no set falls in the range, it is an empty array, and that is still embedded.
            var payload = json.ToString(Formatting.None);
            // A null or empty CatalogPass stores the JSON as plain text. Otherwise the string
            // returned by Crypto.EncryptStringAES is stored.
            var catalog = String.IsNullOrEmpty(CatalogPass) ? payload : Crypto.EncryptStringAES(payload, CatalogPass);

            // The caller's selection is saved first, because the selection is read again after
            // loading to get the new document. It is restored at the end whether or not loading
            // succeeded.
            int curdoc = Statics.QPDF.SelectedDocument();
            // The catalog is written only when LoadFromFile returns 1. The file is then saved over
            // the same path, and the loaded document is removed afterward.
            if (Statics.QPDF.LoadFromFile(pdf, "") == 1)
            {
                int doc = Statics.QPDF.SelectedDocument();
                Statics.QPDF.SetCatalogInformation(CatalogKey, catalog);
                Statics.QPDF.SaveToFile(pdf);
                Statics.QPDF.RemoveDocument(doc);
            }
            Statics.QPDF.SelectDocument(curdoc);
        }
    }
}
