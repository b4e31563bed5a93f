using System;

namespace Solroto.Helper;

/// <summary>
///     Argument checks shared by the parts.
/// </summary>
public static class Guard
{
    /// <summary>
    ///     Throws an <see cref="ArgumentNullException" /> naming the argument when the value is null.
    /// </summary>
    public static void ThrowIfNull(object value, string name)
    {
        if (value == null)
            throw new ArgumentNullException(name);
    }
}
