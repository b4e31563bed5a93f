/*
 * Two container kinds, numbered from 1 so zero matches neither.
 */
using System.ComponentModel;
using System.Windows.Media.Effects;

namespace Solroto.Container.Commons.Enums
{
    public enum ContainerType
    {
        Local = 1,
        Travel = 2
    }
}
