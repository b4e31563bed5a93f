/*
 * Pairs an integer Value with the DisplayText shown for it, and both can be changed after
 * construction.
 */
namespace Solroto.Model
{
    public class IdleOption
    {
        #region Public Constructors

        public IdleOption(int value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        #endregion Public Constructors

        #region Public Properties

        public string DisplayText { get; set; }

        public int Value { get; set; }

        #endregion Public Properties
    }
}
