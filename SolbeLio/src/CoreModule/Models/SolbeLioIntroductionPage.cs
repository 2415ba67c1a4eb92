/*
 * Read-only introduction page built from a loyalty-app DTO plus a separately supplied animation
 * path, with the DTO's Title exposed as Header.
 */
using ApiService.DTO.LoyaltyApp;
using NORRATEC.Mvvm.Models;

namespace SolbeLio.CoreModule.Models
{
    public class SolbeLioIntroductionPage
    {
        public int Id { get; }

        public string Header { get; }

        public string Text { get; }

        public string Animation { get; }

        public NorratecImageSource ImageSource { get; }
        
        public SolbeLioIntroductionPage(LoyaltyAppIntroductionPageModel introductionPageModel, string animationPath)
        {
            Id = introductionPageModel.Id;
            Header = introductionPageModel.Title;
            Text = introductionPageModel.Text;
            Animation = animationPath;
            // The image source starts empty, because nothing from the DTO sets it here.
            ImageSource = new NorratecImageSource();
        }
    }
}
