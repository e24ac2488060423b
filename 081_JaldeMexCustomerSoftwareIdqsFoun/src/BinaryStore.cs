using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Defines a store that keeps persistent data in a file, that uses binary format.
    /// </summary>
    public class BinaryStore : IPersistentStore
    {
        /// <summary>
        /// Header tag written first by Write and compared exactly by Read; any other value makes
        /// the stream unreadable as this format.
        /// </summary>
        private const string magicString = "IDQSW13";
        /// <summary>
        /// Files with a higher version are rejected on read; versions below 3 carry no weak item
        /// list and no child records.
        /// </summary>
        private const int latestVersion = 3;

        private readonly Stream stream = null;
        /// <summary>
        /// Stays -1 for file based stores; for stream based stores every read and write restarts at
        /// this offset.
        /// </summary>
        private readonly long streamBeginPosition = -1;
        private readonly string fullName = null;

        private Encoding encoding = Encoding.UTF8;
        /// <summary>
        /// Used when turning ids into lookup keys on both sides, so keys built while reading always
        /// match keys built while reading.
        /// </summary>
        private IFormatProvider frmt = CultureInfo.CurrentUICulture;

        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryStore"/> class.
        /// </summary>
        /// <param name="file">The file to work with.</param>
        public BinaryStore(FileInfo file)
        {
            if (file == null) throw new ArgumentNullException("file");
            fullName = file.FullName;
            table = new Dictionary<string, IDictionary<long, object>>();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryStore"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file to work with.</param>
        public BinaryStore(string fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            fullName = new FileInfo(fileName).FullName;
            table = new Dictionary<string, IDictionary<long, object>>();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryStore"/> class.
        /// </summary>
        /// <param name="stream">The stream to work with.</param>
        public BinaryStore(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            // Write goes back to patch record offsets, so a stream that cannot seek could not be
            // written.
            if (!stream.CanSeek)
                throw new NotSupportedException("stream must support seek operation");
            this.stream = stream;
            // Remembered so that repeated Read and Write calls work on the same region of a shared
            // stream.
            streamBeginPosition = stream.Position;
            table = new Dictionary<string, IDictionary<long, object>>();
        }

        /// <summary>
        /// Retrieves a document from the store.
        /// </summary>
        public PersistentDocument Read()
        {
            if (stream != null)
            {
                // Rewinding is needed because a previous Read or Write leaves the position at the
                // end of the data.
                stream.Position = streamBeginPosition;
                return Read(stream);
            }
            else
            {
                FileStream fs = null;
                try
                {
                    FileInfo fi = new FileInfo(fullName);
                    fs = fi.OpenRead();
                }
                catch(Exception)
                {
                    if (fs != null && stream == null) fs.Close();
                    throw;
                }
                return Read(fs);
            }
        }
        /// <summary>
        /// Stores the specified document in the store (overwrites the existing data).
        /// </summary>
        /// <param name="document">The document to store.</param>
        public void Write(PersistentDocument document)
        {
            if (stream != null)
            {
                stream.Position = streamBeginPosition;
                // Data is overwritten from the start position; a stream longer than the new data
                // keeps its old tail bytes.
                Write(document, stream);
            }
            else
            {
                FileStream fs = null;
                if (document == null) throw new ArgumentNullException("document");
                try
                {
                    // FileMode.Create truncates an existing file, so a failure later in Write
                    // leaves a partial file behind.
                    fs = new FileStream(fullName, FileMode.Create);
                }
                catch(Exception)    
                {
                    if (fs != null && stream == null) fs.Close();
                    throw;
                }
                Write(document, fs);
            }
        }

        /// <summary>
        /// Layout read in order: header, root ids, weak ids (v3+), format table, record index, type
        /// hint table, then record bodies.
        /// </summary>
        PersistentDocument Read(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            if (!stream.CanSeek)
                throw new NotSupportedException("stream cannot seek");
            InputDocument doc = new InputDocument();
            BinaryReader reader = null;
            try
            {
                reader = new BinaryReader(stream, encoding);
            }
            catch(Exception)
            {
                if (reader != null && this.stream == null) reader.Close();
                throw;
            }
            try
            {
                String magic = reader.ReadString();
                int fileFormatVersion = reader.ReadInt32();
                // Older versions are accepted; only versions above latestVersion fail.
                if (magic != magicString || fileFormatVersion > latestVersion)
                    throw new InconsistencyException(NonLocalizedResources.NotSupportedVersion);
                int nrElems = ReadCount(reader);
                Hashtable protIDs = new Hashtable();
                for (int j = 0; j < nrElems; j++ )
                    protIDs.Add(reader.ReadInt64().ToString(frmt), null);
                if (fileFormatVersion >= 3)
                {
                    int nrWeakDataItems = ReadCount(reader);
                    for (int j = 0; j < nrWeakDataItems; j++)
                    {
                        long itemId = reader.ReadInt64();
                        doc.WeakItems.Add(itemId);
                    }
                }
                int formatsNr;
                formatsNr = ReadCount(reader);
                int id = 0;
                int currentId = 0;
                Hashtable formatTable = new Hashtable();
                Hashtable formatVersionTable = new Hashtable();
                Hashtable fieldTable = new Hashtable();
                Hashtable fieldFormatId = new Hashtable();
                for (int j = 0; j < formatsNr; j++)
                {
                    currentId = reader.ReadInt32();
                    String formatName = reader.ReadString();
                    int version = reader.ReadInt32();
                    formatTable.Add(currentId, formatName);
                    formatVersionTable.Add(currentId, version);
                    // ReadCount rejects negative counts and counts larger than the remaining
                    // bytes, so a corrupt count cannot allocate huge arrays.
                    id = ReadCount(reader);
                    DataField[] fields = new DataField[id];
                    for (int k = 0; k < id; k++)
                    {
                        int fieldId = reader.ReadInt32();
                        String fieldName = reader.ReadString();
                        DataFieldType type = (DataFieldType)reader.ReadInt32();
                        int minCount = reader.ReadInt32();
                        int maxCount = reader.ReadInt32();
                        fields.SetValue(new DataField(fieldName, type, minCount, maxCount), k);
                        // Key is "formatId_fieldId"; field ids are only unique inside one format,
                        // so the format id must be part of the key.
                        fieldTable.Add(currentId.ToString(frmt) + "_" + fieldId.ToString(frmt), fieldName);
                        // Built with the same key text as the line above, since fieldId.ToString()
                        // matches fieldId.ToString(frmt) for plain integers.
                        fieldFormatId.Add(currentId.ToString(frmt) + "_" + fieldId, type);
                    }
                }
                int dataRecordsNr = ReadCount(reader);
                Hashtable posInStream = new Hashtable();
                Hashtable posValues = new Hashtable();
                // Index section: per record its id, format id and the offset that Write patched
                // after writing the body.
                for (int k = 0; k < dataRecordsNr; k++)
                {
                    long itemId = reader.ReadInt64();
                    int formatId = reader.ReadInt32();
                    posInStream.Add(itemId, formatId);
                    // The stored offset is read but bodies are still read sequentially, so the
                    // index order must match the body order.
                    long val = reader.ReadInt64();
                    posValues.Add(itemId, val);
                }
                int formatHintsNr = ReadCount(reader);
                Hashtable formatHintTable = new Hashtable();
                for (int k = 0; k < formatHintsNr; k++)
                {
                    int formatHintId = reader.ReadInt32();
                    String formatHint = reader.ReadString();
                    formatHintTable.Add(formatHintId, formatHint);
                }
                // Bodies follow in the same order as the index; the second int here is the type
                // hint id, not a format id.
                for (int k = 0; k < dataRecordsNr; k++)
                {
                    long itemId = reader.ReadInt64();
                    int formatId = reader.ReadInt32();
                    // Format comes from the index entry, so a body id missing from the index
                    // throws instead of reading wrong data.
                    int indexFormat = (int)posInStream[itemId];
                    DataFormatId dfID = new DataFormatId(formatTable[indexFormat].ToString(), (int)formatVersionTable[indexFormat]);
                    String typeHint = formatHintTable[formatId].ToString();
                    int valueCount = ReadCount(reader);
                    PersistentData data = new PersistentData(itemId, dfID, typeHint, table);
                    for (int h = 0; h < valueCount; h++)
                    {
                        int fieldId = reader.ReadInt32();
                        // Example: format 2, field 5 gives the key "2_5".
                        String fieldName = fieldTable[posInStream[itemId].ToString() + "_" + fieldId.ToString(frmt)].ToString();
                        ReadValue(reader, fileFormatVersion, ref data, fieldName);
                    }
                    if (fileFormatVersion >= 3)
                    {
                        // data with inheritance (v. 3 or greater)
                        int childrenCount = ReadCount(reader);
                        for (int j = 0; j < childrenCount; j++)
                        {
                            string name = reader.ReadString();
                            data.AddChild(name, ReadSubItem(reader, itemId, fileFormatVersion, posInStream, formatTable, formatVersionTable, fieldTable));
                        }
                    }
                    // A record is a root only when its id appeared in the root list at the top of
                    // the stream.
                    doc.AddData(data, protIDs.ContainsKey(data.Id.ToString(frmt)));
                }
                // Sealing happens only after every record is added, so references between records
                // can point forward.
                doc.Seal();
                return doc;
            }
            catch (IOException ioe)
            {
                throw new StorageSupportException(LocalizedResources.IOError, ioe);
            }
            catch (ObjectDisposedException ode)
            {
                throw new StorageSupportException(LocalizedResources.IOError, ode);
            }
            catch (InconsistencyException ie)
            {
                throw new StorageDataException(NonLocalizedResources.InvalidData, ie);
            }
            catch (FormatException fe)
            {
                throw new StorageDataException(NonLocalizedResources.InvalidData, fe);
            }
            finally
            {
                if (reader != null && this.stream == null) reader.Close();
            }
        }
        /// <summary>
        /// Reads a nested child tree without recursion: each child is its name, its values, then
        /// its own child count; a stack of pending counts replaces the call stack, so deep nesting
        /// cannot overflow it.
        /// </summary>
        PersistentData ReadSubItem(BinaryReader reader, long persistentItemId, int fileFormatVersion, Hashtable itemsFormatTable, Hashtable formatNameTable, Hashtable formatVersionTable, Hashtable fieldsTable)
        {
            Stack<PersistentData> parents = new Stack<PersistentData>();
            Stack<int> pendingChildren = new Stack<int>();
            Stack<string> childNames = new Stack<string>();
            PersistentData data = ReadSubItemValues(reader, persistentItemId, fileFormatVersion, formatNameTable, formatVersionTable, fieldsTable);
            int childrenCount = ReadCount(reader);
            while (true)
            {
                if (childrenCount > 0)
                {
                    parents.Push(data);
                    // Stores how many siblings are still to come after this child, so the parent
                    // resumes with that count.
                    pendingChildren.Push(childrenCount - 1);
                    childNames.Push(reader.ReadString());
                    data = ReadSubItemValues(reader, persistentItemId, fileFormatVersion, formatNameTable, formatVersionTable, fieldsTable);
                    childrenCount = ReadCount(reader);
                }
                else
                {
                    // An empty stack means the top sub item and all its descendants are complete.
                    if (parents.Count == 0) return data;
                    PersistentData parent = parents.Pop();
                    parent.AddChild(childNames.Pop(), data);
                    data = parent;
                    childrenCount = pendingChildren.Pop();
                }
            }
        }
        PersistentData ReadSubItemValues(BinaryReader reader, long persistentItemId, int fileFormatVersion, Hashtable formatNameTable, Hashtable formatVersionTable, Hashtable fieldsTable)
        {
            int formatIDInt = reader.ReadInt32();
            DataFormatId formatID = new DataFormatId(formatNameTable[formatIDInt].ToString(), (int)formatVersionTable[formatIDInt]);
            int valueCount = ReadCount(reader);
            // Children share the owning record id and carry no type hint.
            PersistentData data = new PersistentData(persistentItemId, formatID, (string)null, table);
            for (int h = 0; h < valueCount; h++)
            {
                int fieldId = reader.ReadInt32();
                String fieldName = fieldsTable[formatIDInt + "_" + fieldId.ToString(frmt)].ToString();
                ReadValue(reader, fileFormatVersion, ref data, fieldName);
            }
            return data;
        }
        /// <summary>
        /// The upper bound uses remaining bytes because every counted element takes at least one
        /// byte.
        /// </summary>
        private static int ReadCount(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            if (count < 0 || count > reader.BaseStream.Length - reader.BaseStream.Position)
                throw new InconsistencyException(NonLocalizedResources.InvalidData);
            return count;
        }
        void ReadValue(BinaryReader reader, int fileFormatVersion, ref PersistentData data, String name)
        {
            int typeID = reader.ReadInt32();
            switch (typeID)
            {
                case (int)DataFieldType.BinaryData:
                    int len = reader.ReadInt32();
                    byte[] content;
                    // A negative length marks a null array, matching the -1 written by
                    // WriteValues.
                    if (len < 0)
                        content = null;
                    else
                    {
                        if (len > reader.BaseStream.Length - reader.BaseStream.Position)
                            throw new InconsistencyException(NonLocalizedResources.InvalidData);
                        content = reader.ReadBytes(len);
                    }
                    data.AddBinaryData(name, content);
                    break;
                case (int)DataFieldType.Boolean:
                    data.AddBoolean(name, reader.ReadBoolean());
                    break;
                case (int)DataFieldType.Byte:
                    data.AddByte(name, reader.ReadByte());
                    break;
                case (int)DataFieldType.Char:
                    data.AddChar(name, reader.ReadChar());
                    break;
                case (int)DataFieldType.Integer16:
                    data.AddInteger16(name, reader.ReadInt16());
                    break;
                case (int)DataFieldType.Integer32:
                    data.AddInteger32(name, reader.ReadInt32());
                    break;
                case (int)DataFieldType.Integer64:
                    data.AddInteger64(name, reader.ReadInt64());
                    break;
                case (int)DataFieldType.Float32:
                    data.AddFloat32(name, reader.ReadSingle());
                    break;
                case (int)DataFieldType.Float64:
                    data.AddFloat64(name, reader.ReadDouble());
                    break;
                case (int)DataFieldType.String:
                    // Version 1 files have no null flag before strings, so their strings are never
                    // null.
                    bool isNull = fileFormatVersion == 1 ? false : reader.ReadBoolean();
                    data.AddString(name, isNull ? null : reader.ReadString());
                    break;
                case (int)DataFieldType.DateTime:
                    DateTime value;
                    string text = reader.ReadString();
                    try
                    {
                        // Tried with invariant culture first, the same culture the writer uses;
                        // the current culture is only a fallback.
                        value = DateTime.ParseExact(text, "yyyy-MM-ddTHH:mm:ss.ffzzz", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    {
                        value = DateTime.ParseExact(text, "yyyy-MM-ddTHH:mm:ss.ffzzz", frmt);
                    }
                    
                    data.AddDateTime(name, value);
                    break;
                case (int)DataFieldType.Undefined:
                // Undefined is read the same way as a reference id.
                case (int)DataFieldType.Object:
                    long referenceId = reader.ReadInt64();
                    data.AddReference(name, referenceId);
                    break;
                default:
                    throw new InconsistencyException(NonLocalizedResources.TypeUnknown);
            }
        }

        /// <summary>
        /// Must write sections in exactly the order Read expects them.
        /// </summary>
        void Write(PersistentDocument document, Stream stream)
        {
            BinaryWriter writer = null;
            if (document == null)
                throw new ArgumentNullException("document");
            if (stream == null)
                throw new ArgumentNullException("stream");
            if (!stream.CanSeek)
                throw new NotSupportedException("stream cannot seek");
            try
            {
                writer = new BinaryWriter(stream, encoding);
            }
            catch(Exception)
            {
                if (writer != null && this.stream == null) writer.Close();
                throw;
            }
            try
            {
                int version = latestVersion;
                writer.Write(magicString);
                writer.Write(version);
                IEnumerator ids = document.RootIds.GetEnumerator();
                int nrOfIds = 0;
                while (ids.MoveNext())
                    nrOfIds++;
                writer.Write(nrOfIds);
                // Reset must be supported by the enumerator, since each collection is walked
                // twice: once to count, once to write.
                ids.Reset();
                while (ids.MoveNext())
                    writer.Write((long)ids.Current);
                // saving weak child ids
                int nrOfWeakChildren = document.WeakItems.Count;
                writer.Write(nrOfWeakChildren);
                foreach (long weakId in document.WeakItems)
                    writer.Write(weakId);
                IEnumerator formats = document.AllFormatIds.GetEnumerator();
                int formatsNr = 0;
                while (formats.MoveNext())
                    formatsNr++;
                writer.Write(formatsNr);
                formats.Reset();
                Hashtable formatTable = new Hashtable();
                Hashtable fieldTable = new Hashtable();
                int k = 0;
                while (formats.MoveNext())
                {
                    // Format ids start at 1 in enumeration order; they are only valid inside this
                    // one stream.
                    k++;
                    DataFormatId f = (DataFormatId)formats.Current;
                    formatTable.Add(f, k);
                    writer.Write(k);
                    writer.Write(f.Name);
                    writer.Write((int)f.Version);
                    DataFieldGroup dfg = DataFormatRegistry.Instance.GetFields(f);
                    if (dfg == null)
                        throw new MissingFormatException(string.Format(
                            CultureInfo.CurrentUICulture,
                            NonLocalizedResources.MissingFormat, f.Name, f.Version));
                    IEnumerator fields = dfg.GetEnumerator();
                    int fieldsNr = 0;
                    while (fields.MoveNext())
                        fieldsNr++;
                    writer.Write(fieldsNr);
                    int fieldHashValue = 0;                    
                    foreach (DataField df in dfg)
                    {
                        // Field ids are numbered 1..n in each format, so "formatId_fieldId" is the
                        // only unique key on read.
                        fieldHashValue++;
                        writer.Write(fieldHashValue);
                        writer.Write(df.Name);
                        writer.Write((int)df.Type);
                        writer.Write(df.MinCount);
                        writer.Write(df.MaxCount);
                        // Keyed by field name here because values are looked up by name when
                        // written.
                        fieldTable.Add(k.ToString(frmt) + "_" + df.Name, fieldHashValue);
                    }
                }
                IEnumerator records = document.Content.GetEnumerator();
                int dataItemsNr = 0;
                while (records.MoveNext())
                    dataItemsNr++;
                writer.Write(dataItemsNr);
                records.Reset();
                Hashtable posTable = new Hashtable();
                long posInStream = 0;
                Hashtable formatHints = new Hashtable();
                string formatHint = String.Empty;
                int currentHintId = 0;
                while (records.MoveNext())
                {
                    writer.Write(((PersistentData)records.Current).Id);
                    writer.Write((int)formatTable[((PersistentData)records.Current).FormatId]);
                    // Records where the offset placeholder sits so it can be patched once the body
                    // position is known.
                    posTable.Add(((PersistentData)records.Current).Id, writer.Seek(0, SeekOrigin.Current));
                    // Placeholder value 0, overwritten in the body loop below.
                    writer.Write(posInStream);
                    formatHint = ((PersistentData)records.Current).TypeHint;
                    if (!formatHints.ContainsKey(formatHint))
                    {
                        // Hint ids start at 1 and each distinct hint string gets one id.
                        currentHintId++;
                        formatHints.Add(formatHint, currentHintId);
                    }
                }
                writer.Write(formatHints.Count);
                records.Reset();
                IEnumerator enumHint = formatHints.Keys.GetEnumerator();
                while (enumHint.MoveNext())
                {
                    writer.Write((int)formatHints[enumHint.Current]);
                    writer.Write(enumHint.Current.ToString());
                }
                int valueId = 1;
                posInStream = 0;
                while (records.MoveNext())
                {
                    IPersistentData data = (IPersistentData)records.Current;
                    posInStream = writer.Seek(0, SeekOrigin.Current);
                    // Jumps back to the placeholder, patches it, then returns; the casts to int
                    // limit offsets to about 2 GB.
                    writer.Seek((int)writer.BaseStream.Seek((Int64)posTable[((PersistentData)records.Current).Id], SeekOrigin.Begin), SeekOrigin.Begin);
                    writer.Write(posInStream);
                    writer.Seek((int)posInStream, SeekOrigin.Begin);

                    writer.Write(((PersistentData)records.Current).Id);
                    writer.Write((int)formatHints[((PersistentData)records.Current).TypeHint]);
                    Hashtable fieldsId = new Hashtable(); // dictionary of field name mapped with its id
                    // valueId stays 1 and fieldsId is shared with the children of this record.
                    WriteValues(writer, ((IPersistentData)records.Current), fieldTable, formatTable, valueId, fieldsId);
                    int nrChildren = data.GetChildNames().Count;
                    writer.Write(nrChildren);
                    foreach (string childName in data.GetChildNames())
                    {
                        IPersistentData item = data.GetChild(childName);
                        WriteSubItem(item, childName, writer, fieldTable, formatTable, valueId, fieldsId);
                    }
                }
            }
            catch (IOException ioe)
            {
                throw new StorageSupportException(LocalizedResources.IOError, ioe);
            }
            catch (ObjectDisposedException ode)
            {
                throw new StorageSupportException(LocalizedResources.IOError, ode);
            }
            catch (InconsistencyException ie)
            {
                throw new StorageDataException(NonLocalizedResources.InvalidData, ie);
            }
            catch (FormatException fe)
            {
                throw new StorageDataException(NonLocalizedResources.InvalidData, fe);
            }
            catch (MissingFormatException me)
            {
                throw new StorageDataException(NonLocalizedResources.InvalidData, me);
            }
            finally
            {
                // Flush always runs so buffered bytes reach a caller owned stream, which is left
                // open.
                if (writer != null )
                {
                    writer.Flush();    
                    if (this.stream == null) writer.Close();
                }
            }
        }
        /// <summary>
        /// Writes the name, format id, values, child count, then each child in the order
        /// ReadSubItem reads them.
        /// </summary>
        void WriteSubItem(IPersistentData data, string name, BinaryWriter writer, Hashtable fieldIdTable, Hashtable formatIDTable, int fieldId, Hashtable fieldsId)
        {
            writer.Write(name);
            writer.Write((int)formatIDTable[data.FormatId]);
            WriteValues(writer, data, fieldIdTable, formatIDTable, fieldId, fieldsId);
            int nrChildren = data.GetChildNames().Count;
            writer.Write(nrChildren);
            foreach (string childName in data.GetChildNames())
            {
                IPersistentData item = data.GetChild(childName);
                WriteSubItem(item, childName, writer, fieldIdTable, formatIDTable, fieldId, fieldsId);
            }
        }
        /// <summary>
        /// Writes a total value count and then one entry per value as field id, type and payload;
        /// fields with no values are skipped.
        /// </summary>
        static void WriteValues(BinaryWriter writer, IPersistentData data, Hashtable fieldIdTable, Hashtable formatIDTable, int fieldId, Hashtable fieldsId)
        {
            DataFieldGroup dfg = DataFormatRegistry.Instance.GetFields(data.FormatId);
            int fieldsNr = 0;
            Hashtable hashFieldsId = new Hashtable();
            int totalNrValues = 0;
            foreach (DataField df in dfg)
            {
                int len = 0;
                if (data[df.Name] != null) len = data[df.Name].Count;
                if (len > 0)
                {
                    if (!fieldsId.ContainsKey(df.Name))
                        fieldsId.Add(df.Name, fieldId);
                    // Removing then re-adding keeps the last length when a field name repeats,
                    // counting it once in fieldsNr.
                    if (hashFieldsId.ContainsKey(df.Name))
                        hashFieldsId.Remove(df.Name);
                    else
                        fieldsNr++;
                    hashFieldsId.Add(df.Name, len);
                    totalNrValues += len;
                }
            }
            // Read expects the number of single values here, not the number of fields, since each
            // value has its own field id.
            writer.Write(totalNrValues);
            int valuesIndex = 0;
            DataField[] fieldsKeys = new DataField[fieldsNr];
            foreach (DataField df in dfg)
            {
                if (hashFieldsId.ContainsKey(df.Name))
                {
                    fieldsKeys.SetValue(df, valuesIndex);
                    valuesIndex++;
                }
            }
            foreach (DataField df in fieldsKeys)
            {
                for (int j = 0; j < (int)hashFieldsId[df.Name]; j++)
                {
                    writer.Write((int)fieldIdTable[formatIDTable[data.FormatId] + "_" + df.Name]);
                    object value = data.GetValue(df.Name, j, DataFieldType.Undefined);
                    IPersistentEntry entry = data[df.Name];
                    // The entry type is written for every value so Read can decode without looking
                    // up the field definition.
                    writer.Write((int)entry.Type);
                    switch (entry.Type)
                    {
                        case DataFieldType.BinaryData:
                            byte[] buf = data.GetBinaryData(df.Name, j);
                            if (buf == null)
                            {
                                // -1 marks a null array; an empty array is written as length 0.
                                writer.Write(-1);
                            }
                            else
                            {
                                writer.Write(buf.Length);
                                writer.Write(buf);
                            }
                            break;
                        case DataFieldType.Boolean:
                            writer.Write(Convert.ToBoolean(value, CultureInfo.InvariantCulture));
                            break;
                        case DataFieldType.Byte:
                            writer.Write(Convert.ToByte(value, CultureInfo.InvariantCulture));
                            break;
                        case DataFieldType.Char:
                            writer.Write(Convert.ToChar(value, CultureInfo.InvariantCulture));
                            break;
                        case DataFieldType.Integer16:
                            writer.Write(Convert.ToInt16(value, CultureInfo.InvariantCulture));
                            break;
                        case DataFieldType.Integer32:
                            writer.Write(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                            break;
                        case DataFieldType.Integer64:
                            writer.Write(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                            break;
                        case DataFieldType.Float32:
                            writer.Write(Convert.ToSingle(value, CultureInfo.InvariantCulture));
                            break;
                        case DataFieldType.Float64:
                            writer.Write(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                            break;
                        case DataFieldType.String:
                            string s = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
                            // The flag is true when the string is null, matching how Read skips
                            // the string.
                            writer.Write(s == null);
                            if (s != null)
                                writer.Write(s);
                            break;
                        case DataFieldType.DateTime:
                            // Two fraction digits: values lose precision below hundredths of a
                            // second when stored.
                            writer.Write(Convert.ToDateTime(value, CultureInfo.InvariantCulture).ToString("yyyy-MM-ddTHH:mm:ss.ffzzz", CultureInfo.InvariantCulture));
                            break;
                        case DataFieldType.Object:
                            writer.Write(data.GetReference(df.Name, j));
                            break;
                        default:
                            throw new InconsistencyException(NonLocalizedResources.TypeUnknown);
                    }
                }
            }
        }

        #region Private Members
        IDictionary<string, IDictionary<long, object>> table;
        #endregion
    }
}
