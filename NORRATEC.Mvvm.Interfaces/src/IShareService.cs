/*
 * Shares text or files. Only ShareTextAsync takes an optional title, subject and uri, and files
 * are passed as FileInfo.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IShareService
    {
        Task ShareTextAsync(string text, string title = null, string subject = null, string uri = null);

        Task ShareFileAsync(string text, FileInfo file);

        Task ShareFilesAsync(string text, IEnumerable<FileInfo> files);
    }
}
