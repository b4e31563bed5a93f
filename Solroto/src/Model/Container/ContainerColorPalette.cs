using System.Windows.Media;

namespace Solroto.Model.Container
{
    public class ContainerColorPalette
    {
        #region Public Constructors

        /// <summary>
        /// Each color is wrapped in its own new SolidColorBrush, so the four brushes can be changed
        /// separately.
        /// </summary>
        public ContainerColorPalette(Color safeOutlineColorBrush, Color safeFootColorBrush, Color safeDoorColorBrush, Color safeHingesColorBrush)
        {
            SafeOutlineColorBrush = new SolidColorBrush(safeOutlineColorBrush);
            SafeFootColorBrush = new SolidColorBrush(safeFootColorBrush);
            SafeDoorColorBrush = new SolidColorBrush(safeDoorColorBrush);
            SafeHingesColorBrush = new SolidColorBrush(safeHingesColorBrush);
        }

        #endregion Public Constructors

        #region Public Properties

        public Brush SafeDoorColorBrush { get; private set; }

        public Brush SafeFootColorBrush { get; private set; }

        public Brush SafeHingesColorBrush { get; private set; }

        public Brush SafeOutlineColorBrush { get; private set; }

        #endregion Public Properties
    }
}
