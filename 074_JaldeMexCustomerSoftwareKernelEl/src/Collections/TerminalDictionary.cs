using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections
{
    /// <summary>
    /// Keeps terminals by their id.
    /// </summary>
    [Serializable]
    public class TerminalDictionary : IEnumerable<KeyValuePair<Guid, Terminal>>
    {
        private Dictionary<Guid, Terminal> innerHash = new Dictionary<Guid, Terminal>();

        public Terminal this[Guid key]
        {
            get { return innerHash[key]; }
        }

        public int Count
        {
            get { return innerHash.Count; }
        }

        public ICollection<Guid> Keys
        {
            get { return innerHash.Keys; }
        }

        public ICollection<Terminal> Values
        {
            get { return innerHash.Values; }
        }

        public bool ContainsKey(Guid key)
        {
            return innerHash.ContainsKey(key);
        }

        public void Add(Guid key, Terminal value)
        {
            innerHash.Add(key, value);
        }

        public void Remove(Guid key)
        {
            innerHash.Remove(key);
        }

        public void Clear()
        {
            innerHash.Clear();
        }

        /// <summary>
        /// Returns a new dictionary holding the same terminals.
        /// </summary>
        public TerminalDictionary Clone()
        {
            TerminalDictionary clone = new TerminalDictionary();
            foreach (KeyValuePair<Guid, Terminal> pair in innerHash)
            {
                clone.Add(pair.Key, pair.Value);
            }
            return clone;
        }

        /// <summary>
        /// Returns the first terminal of the given type, or null.
        /// </summary>
        public Terminal GetFirstTerminal(TerminalType terminalType)
        {
            return innerHash.Values.FirstOrDefault(terminal => terminal.Type == terminalType);
        }

        /// <summary>
        /// Returns the first terminal of the given type that has a connection, or null.
        /// </summary>
        public Terminal GetFirstConnectedTerminal(TerminalType terminalType)
        {
            return innerHash.Values.FirstOrDefault(terminal => terminal.Type == terminalType && terminal.ConnectedConnection != null);
        }

        /// <summary>
        /// Returns all terminals of the given type.
        /// </summary>
        public List<Terminal> GetAllTerminal(TerminalType terminalType)
        {
            return innerHash.Values.Where(terminal => terminal.Type == terminalType).ToList();
        }

        /// <summary>
        /// Returns all terminals but the given one.
        /// </summary>
        public List<Terminal> GetAllTerminalExceptedTerminal(Terminal exceptedTerminal)
        {
            return innerHash.Values.Where(terminal => terminal != exceptedTerminal).ToList();
        }
    
        public IEnumerator<KeyValuePair<Guid, Terminal>> GetEnumerator()
        {
            return innerHash.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
