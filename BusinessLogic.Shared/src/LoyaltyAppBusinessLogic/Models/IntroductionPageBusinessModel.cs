/*
 * Read-only model of one introduction page, with id, display index, title, text and background
 * image path set once in the constructor. Nothing here sorts or checks the pages; DisplayIndex is
 * only stored.
 */
namespace BusinessLogic.Shared.LoyaltyAppBusinessLogic.Models;

public class IntroductionPageBusinessModel
{
    public int Id { get; }
    public int DisplayIndex { get; }
    public string Title { get; }
    public string Text { get; }
    public string BackgroundImageFilePath { get; }

    public IntroductionPageBusinessModel(
        int id,
        int displayIndex,
        string title,
        string text,
        string backgroundImageFilePath
    )
    {
        Id = id;
        DisplayIndex = displayIndex;
        Title = title;
        Text = text;
        BackgroundImageFilePath = backgroundImageFilePath;
    }
}
