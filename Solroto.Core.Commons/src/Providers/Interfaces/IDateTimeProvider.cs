using System;

namespace Solroto.Core.Commons.Providers.Interfaces;

/// <summary>
///     Provider for the current data time
/// </summary>
public interface IDateTimeProvider
{
    /// <summary>
    ///     Gets the current Date Time
    /// </summary>
    DateTime Now();

    /// <summary>
    ///     Returns the current Date Time as UTC
    /// </summary>
    DateTime UtcNow();
}
