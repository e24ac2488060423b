using System;
using System.Collections;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Process-wide registry of data formats keyed by format id, fed directly or by an assembly
	/// scanner.
	/// </summary>
	public sealed class DataFormatRegistry : IDataFormatProvider
    {
		private static DataFormatRegistry instance;

		private readonly IDictionary formats;
		private AssemblyScanner assemblyScanner;
		private IList assemblyList;

		public static DataFormatRegistry Instance
        {
			get
            {
				// Double-checked lazy creation; the lock on the type object is shared with any
				// other code that locks it.
				if (instance == null)
                {
					lock (typeof(DataFormatRegistry))
                    {
						if (instance == null)
                        {
							instance = new DataFormatRegistry();
                        }
                    }
                }
				return instance;
            }
        }

		public event DuplicateDataFormatDefinitionFoundEventHandler DuplicateDataFormatDefinitionFound;

		private void OnDuplicateDataFormatDefinitionFound(DataFormatEventArgs e)
        {
			DuplicateDataFormatDefinitionFoundEventHandler handler =
				DuplicateDataFormatDefinitionFound;

			handler?.Invoke(this, e);
		}

		public IEnumerable Ids => formats.Keys;

        public IEnumerable Formats => formats.Values;

        public AssemblyScanner AssemblyScanner
        {
            get => assemblyScanner;
            // Formats the new scanner already knows are added before subscribing, so later finds
            // arrive by event.
            set
            {
				if (object.ReferenceEquals(assemblyScanner, value))
                {
					return;
                }
                if (assemblyScanner != null)
                {
					assemblyScanner.DataFormatFound -= assemblyScanner_DataFormatFound;
                }
                assemblyScanner = value;
                if (assemblyScanner != null)
                {
					foreach (DataFormat format in assemblyScanner.DataFormats)
                    {
						Add(format);
                    }
					assemblyScanner.DataFormatFound += assemblyScanner_DataFormatFound;
                }
            }
        }

        private DataFormatRegistry()
        {
			formats = new Hashtable();
			assemblyList = new ArrayList();
		}

        public void Init(AssemblyScanner scanner, bool clearContent)
        {
			if (clearContent)
            {
				// Clearing happens before the scanner is set so its formats are re-added to an
				// empty table.
				this.RemoveAll();
				this.AssemblyScanner = null;
            }
			this.AssemblyScanner = scanner;
        }

        public bool Contains(DataFormatId id) => formats.Contains(id);

        public DataFormat GetFormat(DataFormatId formatId) => (DataFormat) formats[formatId];

        /// <summary>
        /// Returns null for an unknown id; fields of included formats come before the format's own,
        /// in inclusion order.
        /// </summary>
        public DataFieldGroup GetFields(DataFormatId formatId)
        {
			DataFormat format = GetFormat(formatId);
			if (format == null)
            {
				return null;
            }
			ArrayList list = new ArrayList();
			AddFields(format, list, new Hashtable());
			return new DataFieldGroup(list);
        }

		public void Add(DataFormat format)
        {
			if (format == null)
            {
				throw new ArgumentNullException(nameof(format));
            }
			// A duplicate id only raises the event; the first definition registered is kept.
			if (formats.Contains(format.Id))
            {
				DataFormatEventArgs evt = new DataFormatEventArgs(format);
				OnDuplicateDataFormatDefinitionFound(evt);
            }
            else
            {
				formats.Add(format.Id, format);
            }
        }

		public void Remove(DataFormatId id) => formats.Remove(id);

        public void RemoveAll()
        {
			formats.Clear();
			assemblyList.Clear();
        }

		/// <summary>
		/// The id set holds every format already expanded; seeing one twice, even a shared include
		/// reached by two paths, is reported as a cycle.
		/// </summary>
		private void AddFields(DataFormat format, IList fields, IDictionary includedFormatIds)
        {
			if (includedFormatIds != null)
            {
				if (includedFormatIds.Contains(format.Id))
                {
					throw new ArgumentException(
						string.Format(
							System.Globalization.CultureInfo.CurrentUICulture,
							NonLocalizedResources.CyclicDataFormat, 
							format.Id
						),
						nameof(format)
					);
                }
				includedFormatIds.Add(format.Id, null);
            }
			foreach (DataFormatId id in format.IncludedFormatIds)
            {
				DataFormat includedFormat = GetFormat(id);
				if (includedFormat == null)
                {
					throw new MissingFormatException(
						string.Format(
							System.Globalization.CultureInfo.CurrentUICulture,
							NonLocalizedResources.FormatNotFound, 
							id
						)
					);
                }
				AddFields(includedFormat, fields, includedFormatIds);
            }
			foreach (DataField field in format.Fields)
            {
				fields.Add(field);
            }
        }

		private void assemblyScanner_DataFormatFound(object sender, DataFormatEventArgs e)
        {
			DataFormat format = e.DataFormat;
			Add(format);
        }
	}
}
