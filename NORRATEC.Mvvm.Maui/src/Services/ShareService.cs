/*
 * Each method builds a MAUI share request and returns the task from Share.Default.RequestAsync.
 * Files are passed by their full path, and the multi-file request turns the sequence into a list.
 */
using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Mvvm.Maui.Services;

/// <summary>
/// Hands text and files to the phone's share sheet.
/// </summary>
public class ShareService : IShareService
{
    public Task ShareTextAsync(string text, string? title = null, string? subject = null, string? uri = null)
        => Share.Default.RequestAsync(new ShareTextRequest
        {
            Text = text,
            Title = title,
            Subject = subject,
            Uri = uri,
        });

    public Task ShareFileAsync(string text, FileInfo file)
        => Share.Default.RequestAsync(new ShareFileRequest(text, new ShareFile(file.FullName)));

    public Task ShareFilesAsync(string text, IEnumerable<FileInfo> files)
        => Share.Default.RequestAsync(new ShareMultipleFilesRequest(text, files.Select(file => new ShareFile(file.FullName)).ToList()));
}
