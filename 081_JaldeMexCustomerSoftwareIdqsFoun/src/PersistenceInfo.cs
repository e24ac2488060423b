using System;
using System.Collections;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Binds one type and one format id to an encoder, a decoder or both; the other may stay null,
	/// and CanEncode and CanDecode then report false for that direction.
	/// </summary>
	public class PersistenceInfo : IPersistenceInfo
    {
		private readonly InfoKey key;
		private readonly IObjectEncoder encoder;
		private readonly IDataDecoder decoder;

		/// <summary>
		/// Always a single key, so a registry indexing by Keys files this instance under exactly
		/// one type and format pair.
		/// </summary>
		public IEnumerable Keys => new InfoKey[] { key };

        public Type Type => key.Type;

        public DataFormatId FormatId => key.FormatId;

        public PersistenceInfo(Type type, DataFormatId formatId, IObjectEncoder encoder) : this(type, formatId)
        {
			if (encoder == null)
            {
				throw new ArgumentNullException(nameof(encoder));
            }
			this.encoder = encoder;
        }

		public PersistenceInfo(Type type, DataFormatId formatId, IDataDecoder decoder) : this(type, formatId)
        {
			if (decoder == null)
            {
				throw new ArgumentNullException(nameof(decoder));
            }
			this.decoder = decoder;
        }

		public PersistenceInfo(Type type, DataFormatId formatId, 
			IObjectEncoder encoder, IDataDecoder decoder) : this(type, formatId)
		{
			// Only rejects the case where both are null; one missing side is allowed and shows up
			// as false from CanEncode or CanDecode.
			if (encoder == null && decoder == null)
            {
				throw new ArgumentNullException(nameof(encoder));
            }
			this.encoder = encoder;
			this.decoder = decoder;
		}

		private PersistenceInfo(Type type, DataFormatId formatId)
        {
			if (type == null)
			{
				throw new ArgumentNullException(nameof(type));
			}

			key = new InfoKey(type, formatId);
		}

		/// <summary>
		/// The context is ignored; the same encoder is returned whatever context is passed.
		/// </summary>
		public IObjectEncoder GetObjectEncoder(IPersistenceContext context) => encoder;

		public IDataDecoder GetDataDecoder(IPersistenceContext context) => decoder;

		public bool CanEncode(Type type, DataFormatId formatId)
		{
			if (type == null)
			{
				throw new ArgumentNullException(nameof(type));
			}

			return Type.Equals(type) && FormatId.Equals(formatId) && encoder != null;
		}

		public bool CanDecode(DataFormatId formatId, Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException(nameof(type));
			}

			return Type.Equals(type) && FormatId.Equals(formatId) && decoder != null;
		}
	}
}
