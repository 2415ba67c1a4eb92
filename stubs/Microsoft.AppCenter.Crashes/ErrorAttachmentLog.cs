// Stand-in for App Center's ErrorAttachmentLog: a named text attachment that goes with a reported error.
namespace Microsoft.AppCenter.Crashes
{
    public class ErrorAttachmentLog
    {
        public string FileName { get; }

        public string Text { get; }

        private ErrorAttachmentLog(string text, string fileName)
        {
            Text = text;
            FileName = fileName;
        }

        public static ErrorAttachmentLog AttachmentWithText(string? text, string? fileName)
            => new(text ?? string.Empty, fileName ?? string.Empty);
    }
}
