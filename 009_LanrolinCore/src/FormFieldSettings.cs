/*
 * Keeps per-field settings as JSON in a PDF form field's description, read and written through
 * extension methods on PDFLibrary. Reading never returns null and falls back to fresh settings
 * when the description holds no usable JSON.
 */
using Newtonsoft.Json;
using Lanrolin.Core.Helpers;
using QuickPDFDLL;

namespace Lanrolin.Core
{
    /// <summary>
    /// The DocCycle settings of a form field travel in the PDF, as JSON in the field's description.
    /// </summary>
    public static class FormFieldSettings
    {
        public static DocCycleHelper.FieldSettings GetFormFieldSettings(this PDFLibrary pdf, int field)
        {
            string json = pdf.GetFormFieldDescription(field);
            DocCycleHelper.FieldSettings settings = null;
            if (json.StartsWith("{"))
            {
                try { settings = JsonConvert.DeserializeObject<DocCycleHelper.FieldSettings>(json); }
                catch (JsonException) { }
            }
            // Non-JSON text and parse failures both end here; field 3 then yields settings with
            // only Index set to 3.
            return settings ?? new DocCycleHelper.FieldSettings { Index = field };
        }

        public static void SetFormFieldSettings(this PDFLibrary pdf, int field, DocCycleHelper.FieldSettings settings)
        {
            pdf.SetFormFieldDescription(field, JsonConvert.SerializeObject(settings));
        }
    }
}
