// Stands in for the signature-format type of the vendor's prosigner client SDK (namespace
// com.slg.prosigner.api.utils): the fields 006_ValroTo sets, sent as they are to the signing server stand-in.
namespace com.slg.prosigner.api.utils
{
    /// <summary>
    /// Look of the visible signature: texts, image (base64), page ("first", "last" or "all") and the rectangle in
    /// PDF points from the page's lower-left corner.
    /// </summary>
    public class SigFormat
    {
        public string Contact;
        public string Reason;
        public string Location;
        public string sigpage;
        public string ImageBase64;
        public bool ImageOnly;
        public int xCordinate;
        public int yCordinate;
        public int imageWidth;
        public int imageHeight;
    }
}
