// Stands for the maker's licensing, which cannot be had here: it always refuses. The program is a
// trial whose time is over, and no key or setting changes that.
using AbDefault.Model.TrialScreen;
using Solroto.Services.Interfaces.Solroto;
using Solroto.Services.Interfaces.Translation;

namespace Solroto.Services.Solroto
{
    public class TrialService : ITrialService
    {
        private readonly ITranslationService _translationService;

        public TrialService(ITranslationService translationService)
        {
            _translationService = translationService;
        }

        public bool IsExpired() => true;

        public bool IsTrialVersion() => true;

        public TrialScreenParameter GetTrialScreenParameter() => new TrialScreenParameter
        {
            Title = _translationService.GetTranslation("Solroto.TrialScreen.Title"),
            Message = _translationService.GetTranslation("Solroto.TrialScreen.Message")
        };
    }
}
