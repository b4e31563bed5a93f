/*
 * Attribute ids for WindowCompositionAttributeData; SetBlur sends only the accent policy one, with
 * AccentPolicy data.
 */
namespace Solroto.WindowEffects.Win32Native.Enums;

public enum WindowCompositionAttribute
{
    WCA_ACCENT_POLICY = 19
}
