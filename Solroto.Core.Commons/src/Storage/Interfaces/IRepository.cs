/*
 * Declares a generic store for class types, with queryable reads, lookup by Guid, add, update and
 * delete, explicit begin, commit and rollback, and events for added, removed and updated items.
 */
using System;
using System.Linq;

namespace Solroto.Core.Commons.Storage.Interfaces;

/// <summary>
///     The store interface for storing data
/// </summary>
/// <typeparam name="T">The data type</typeparam>
public interface IRepository<T>
    where T : class
{
    IQueryable<T> GetAll();
    T GetById(Guid id);

    /// <summary>
    /// The suppressEvent flag defaults to false when the caller omits it.
    /// </summary>
    void Add(T item, bool suppressEvent = false);
    void Update(T item, bool suppressEvent = false);
    void Delete(T item, bool suppressEvent = false);
    void Delete(Guid id, bool suppressEvent = false);

    void BeginTransaction();
    void Commit();
    void Rollback();

    event Action<T> OnItemAdded;
    event Action<T> OnItemRemoved;
    event Action<T> OnItemUpdated;
}
