namespace NORRATEC.Logging.Abstractions.Models
{
    /// <summary>
    /// A call site on the way to a logged error.
    /// </summary>
    public class Cause
    {
        public string? Member { get; set; }

        public string? File { get; set; }

        public int Line { get; set; }
    }
}
