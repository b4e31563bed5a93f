/*
 * Turns four colors into WPF brushes once, at construction, for drawing the parts of a container's
 * safe icon. Each brush keeps the color it was given, and a private setter means no other class
 * can swap the brush.
 */
using System.Windows.Media;

namespace Solroto.Model.Container
{
    public class ContainerColorPalette
    {
        #region Public Constructors

        public ContainerColorPalette(Color safeOutlineColor, Color safeFootColor, Color safeDoorColor, Color safeHingesColor)
        {
            SafeOutlineColorBrush = new SolidColorBrush(safeOutlineColor);
            SafeFootColorBrush = new SolidColorBrush(safeFootColor);
            SafeDoorColorBrush = new SolidColorBrush(safeDoorColor);
            SafeHingesColorBrush = new SolidColorBrush(safeHingesColor);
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
