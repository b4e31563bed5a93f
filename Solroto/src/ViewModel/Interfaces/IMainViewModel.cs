namespace Solroto.ViewModel.Interfaces
{
    /// <summary>
    /// Interface for the MainViewModel
    /// </summary>
    public interface IMainViewModel
    {
        /// <summary>
        /// The current open view
        /// </summary>
        public string CurrentView { get; }
    }
}
