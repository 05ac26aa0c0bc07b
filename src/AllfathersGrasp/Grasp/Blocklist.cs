/*
 * Keeps an ordered list of trimmed item names, with a case-insensitive set beside it for lookups,
 * and reads it from and writes it back to a comma-separated string. Add, Remove, Clear and Restore
 * raise Changed when they alter the list, while Parse fills it without raising anything. Clear
 * keeps a one-step snapshot that Restore puts back, and an Add or Remove discards that snapshot.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace AllfathersGrasp.Grasp
{
    public sealed class Blocklist
    {
        private readonly List<string> _names = new List<string>();
        /// <summary>
        /// The set decides duplicates ignoring case, so "Wood" and "wood" count as one name, while
        /// _names keeps the first spelling and the insertion order.
        /// </summary>
        private readonly HashSet<string> _lookup = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Wraps _names itself, so callers see every change through Names but cannot modify it.
        /// </summary>
        private readonly ReadOnlyCollection<string> _view;

        /// <summary>
        /// Non-null only between a Clear of a non-empty list and the next Add, Remove or Restore.
        /// </summary>
        private List<string> _undo;

        public Blocklist()
        {
            _view = new ReadOnlyCollection<string>(_names);
        }

        public IList<string> Names => _view;
        public int Count => _names.Count;
        public bool CanRestore => _undo != null;

        public static Blocklist Parse(string line)
        {
            var list = new Blocklist();
            if (string.IsNullOrEmpty(line)) return list;

            // Example: " Wood, ,wood,Stone" gives Wood and Stone, because blank pieces and repeats
            // that differ only in case are dropped.
            foreach (var part in line.Split(','))
                list.Insert(part);

            return list;
        }

        public string ToConfigString()
        {
            return string.Join(",", _names.ToArray());
        }

        public bool Contains(string name)
        {
            string key = Clean(name);
            return key != null && _lookup.Contains(key);
        }

        public bool Add(string name)
        {
            if (!Insert(name)) return false;
            _undo = null;
            Raise();
            return true;
        }

        public bool Remove(string name)
        {
            string key = Clean(name);
            if (key == null || !_lookup.Remove(key)) return false;

            // The stored spelling may differ in case from the argument, so the entry is found with
            // a case-insensitive scan.
            for (int i = 0; i < _names.Count; i++)
            {
                if (string.Equals(_names[i], key, StringComparison.OrdinalIgnoreCase))
                {
                    _names.RemoveAt(i);
                    break;
                }
            }

            _undo = null;
            Raise();
            return true;
        }

        public void Clear()
        {
            // An empty list is left alone, which keeps any earlier snapshot and raises nothing.
            if (_names.Count == 0) return;

            _undo = new List<string>(_names);
            _names.Clear();
            _lookup.Clear();
            Raise();
        }

        public bool Restore()
        {
            if (_undo == null) return false;

            _names.Clear();
            _lookup.Clear();
            for (int i = 0; i < _undo.Count; i++)
            {
                _names.Add(_undo[i]);
                _lookup.Add(_undo[i]);
            }

            _undo = null;
            Raise();
            return true;
        }

        public event Action Changed;

        private bool Insert(string name)
        {
            string key = Clean(name);
            // Blank input and names already present return false before _names is touched, so the
            // two collections stay in step.
            if (key == null || !_lookup.Add(key)) return false;

            _names.Add(key);
            return true;
        }

        private static string Clean(string name)
        {
            if (name == null) return null;

            string key = name.Trim();
            return key.Length == 0 ? null : key;
        }

        private void Raise()
        {
            Changed?.Invoke();
        }
    }
}
