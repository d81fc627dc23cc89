/*
 * Wraps the bytes of a filled template in one class per output format: Word .docx, Excel .xlsx,
 * OpenOffice .odt and .ods. Callers tell the format apart by the class and read every kind through
 * the same Content.
 */
namespace DocTemplate
{
    /// <summary>
    /// A document produced by a template: the filled file's bytes.
    /// </summary>
    public abstract class Document
    {
        private readonly byte[] _content;

        protected Document(byte[] content)
        {
            // The array is kept as given, not copied, so later changes the caller makes to it show
            // through Content.
            _content = content;
        }

        public byte[] Content
        {
            get { return _content; }
        }
    }

    public class MsDocxDocument : Document
    {
        public MsDocxDocument(byte[] content) : base(content) { }
    }

    public class MsXlsxDocument : Document
    {
        public MsXlsxDocument(byte[] content) : base(content) { }
    }

    public class OpenOfficeOdtDocument : Document
    {
        public OpenOfficeOdtDocument(byte[] content) : base(content) { }
    }

    public class OpenOfficeOdsDocument : Document
    {
        public OpenOfficeOdsDocument(byte[] content) : base(content) { }
    }
}
