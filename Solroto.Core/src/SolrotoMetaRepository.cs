/*
 * Keeps SolrotoMeta records in memory as a set that is mirrored to a single JSON file at
 * CompletePath. Each Add or Delete rewrites the whole file and sets the dirty flag, so the next
 * read reloads the set from disk. All access to the set goes through one lock. Change events are
 * raised after the lock is released, unless the caller suppresses them. Update is carried out as a
 * Delete followed by an Add of the new item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using AbLog.Commons.Interfaces;
using Solroto.Core.Commons.Storage.Interfaces;
using Solroto.Core.Models.Meta;

namespace Solroto.Core;

public class SolrotoMetaRepository : IRepository<SolrotoMeta>
{
    public event Action<SolrotoMeta> OnItemAdded;

    public event Action<SolrotoMeta> OnItemRemoved;

    public event Action<SolrotoMeta> OnItemUpdated;
    /// <summary>
    /// Being static, this lock is shared by every repository instance, not only this one.
    /// </summary>
    private static readonly object _lock = new();
    private readonly IAbLog? _log;
    private HashSet<SolrotoMeta> _solrotoMetas = new();
    /// <summary>
    /// Starts true, so the first read reloads from the file even though the constructor has just
    /// loaded it.
    /// </summary>
    private bool _dirty = true;

    public SolrotoMetaRepository(string filePath, IAbLog? log)
    {
        CompletePath = filePath;
        _log = log;
        // A missing or empty file is created holding the empty set, so later reads always find
        // valid JSON.
        if (!File.Exists(CompletePath) || File.ReadAllText(CompletePath) == string.Empty)
        {
            SerializeToFile();
            return;
        }

        _solrotoMetas = DeserializeFromFile();
    }

    public string CompletePath { get; }

    public void Add(SolrotoMeta item, bool suppressEvent = false)
    {
        lock (_lock)
        {
            _solrotoMetas.Add(item);
            SerializeToFile();
            _dirty = true;
        }

        if (!suppressEvent) OnItemAdded?.Invoke(item);
    }

    public void Delete(SolrotoMeta item, bool suppressEvent = false)
    {
        lock (_lock)
        {
            // Entries are matched by Id. SolrotoMeta does not override Equals, so the set itself
            // compares entries only by reference.
            _solrotoMetas.RemoveWhere(p => p.Id == item.Id);
            SerializeToFile();
            _dirty = true;
        }

        if (!suppressEvent) OnItemRemoved?.Invoke(item);
    }

    public void Delete(Guid id, bool suppressEvent = false)
    {
        // The lookup takes and releases the lock on its own. If the id is absent, removed is null,
        // and OnItemRemoved still fires with null.
        SolrotoMeta removed = GetById(id);
        lock (_lock)
        {
            _solrotoMetas.RemoveWhere(p => p.Id == id);
            SerializeToFile();
            _dirty = true;
        }

        if (!suppressEvent) OnItemRemoved?.Invoke(removed);
    }

    public IQueryable<SolrotoMeta> GetAll()
    {
        lock (_lock)
        {
            if (_dirty)
            {
                _solrotoMetas = DeserializeFromFile();
                _dirty = false;
            }

            // A copy of the set, so a caller enumerating it is not disturbed by a later Add.
            return _solrotoMetas.ToList().AsQueryable();
        }
    }

    public SolrotoMeta GetById(Guid id)
    {
        lock (_lock)
        {
            if (_dirty)
            {
                _solrotoMetas = DeserializeFromFile();
                _dirty = false;
            }

            // Returns null when no entry has the id. Throws InvalidOperationException if two
            // entries share it.
            return _solrotoMetas.SingleOrDefault(p => p.Id == id);
        }
    }

    public void Update(SolrotoMeta item, bool suppressEvent = false)
    {
        bool found;
        lock (_lock)
        {
            if (_dirty)
            {
                _solrotoMetas = DeserializeFromFile();
                _dirty = false;
            }

            // The check runs inside the lock, so the set is not enumerated while another thread
            // changes it.
            found = _solrotoMetas.Any(p => p.Id == item.Id);
        }

        if (found)
        {
            // Delete and Add each lock and write the file themselves, so an update writes three
            // times. Passing true means only OnItemUpdated fires.
            Delete(item.Id, true);
            Add(item, true);
            lock (_lock)
            {
                SerializeToFile();
            }

            if (!suppressEvent) OnItemUpdated?.Invoke(item);
        }
        else
        {
            throw new KeyNotFoundException($"Could not find element {item.Id}");
        }
    }


    private HashSet<SolrotoMeta> DeserializeFromFile()
    {
        _log?.Info($"Deserializing containers from: {CompletePath}");
        var rawJson = File.ReadAllText(CompletePath);

        var result = JsonSerializer.Deserialize<HashSet<SolrotoMeta>>(rawJson);
        _log?.Info($"Deserialized {result.Count} containers.");
        return result;
    }

    private void SerializeToFile()
    {
        _log?.Info($"Serializing {_solrotoMetas.Count} containers to: {CompletePath}");
        // Creates the parent folder first, so a path under a missing directory still works. This
        // does nothing if the folder exists.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(CompletePath)));
        File.WriteAllText(CompletePath, JsonSerializer.Serialize(_solrotoMetas));
    }


    /// <summary>
    /// Transactions are not supported here. Every change is written to the file immediately.
    /// </summary>
    public void BeginTransaction()
    {
        throw new NotSupportedException();
    }

    public void Commit()
    {
        throw new NotSupportedException();
    }

    public void Rollback()
    {
        throw new NotSupportedException();
    }
}
