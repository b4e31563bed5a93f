using AbDefault.Model.TrialScreen;

namespace Solroto.Services.Interfaces.Solroto
{
    /// <summary>
    /// Trial-licensing queries, plus the parameters for the trial screen.
    /// </summary>
    public interface ITrialService
    {
        bool IsExpired();

        bool IsTrialVersion();

        TrialScreenParameter GetTrialScreenParameter();
    }
}
