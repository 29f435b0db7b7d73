// Stands in for the form-field description members of the native Quick PDF Library (QuickPDFDLL.PDFLibrary):
// a field's description is its /TU entry (the alternate name shown as a tool tip).
using PdfSharp.Pdf;

namespace QuickPDFDLL
{
    public partial class PDFLibrary
    {
        public string GetFormFieldDescription(int Index)
        {
            var f = Field(Doc, Index);
            return f == null ? "" : Forms.Text(f.Elements["/TU"]);
        }

        public int SetFormFieldDescription(int Index, string NewDescription)
        {
            var d = Doc;
            var f = Field(d, Index);
            if (f == null)
            {
                return 0;
            }
            f.Elements["/TU"] = new PdfString(NewDescription ?? "", PdfStringEncoding.Unicode);
            d.Touch();
            return 1;
        }
    }
}
