namespace JaldeMex.Tests.ElectricalDataApi
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

    /// <summary>Test helper: an ADO.NET provider over tables the test supplies for each command
    /// text. It keeps the last connection string, command text and bound parameter values for the
    /// test to check.</summary>
    public sealed class ElectricalDataApiFakeFactory : DbProviderFactory
    {
        public static readonly ElectricalDataApiFakeFactory Instance = new ElectricalDataApiFakeFactory();

        /// <summary>
        /// Points the kernel's catalogue at this provider, the way a program opens a catalogue by
        /// its path (regulation areas off, DatabasePath set), and reopens it: a test before may
        /// have opened the shipped catalogue through the Access stand-in. Until the test supplies its
        /// tables every query reads none: reopening runs the searches that reload on DatabaseOpened.
        /// </summary>
        public static ElectricalDataApiFakeFactory UseAsCatalogue()
        {
            Instance.Result = text => new DataTable();
            DbProviderFactories.RegisterFactory("System.Data.OleDb", Instance);
            ElectricalResourcesResources.Instance.IsRegulationAreaSupported = false;
            ElectricalResourcesResources.Instance.DatabasePath = "test-catalogue.mdb";
            RuntimeDatabaseManager.KernelManager.SwitchToTstDb();
            return Instance;
        }

        public Func<string, DataTable> Result { get; set; }
        public string LastConnectionString { get; set; }
        public string LastCommandText { get; set; }
        public List<KeyValuePair<string, object>> LastParameters { get; set; }

        public override DbConnection CreateConnection() { return new FakeConnection(); }
        public override DbParameter CreateParameter() { return new FakeParameter(); }

        private sealed class FakeConnection : DbConnection
        {
            private ConnectionState state = ConnectionState.Closed;
            public override string ConnectionString { get; set; }
            public override string Database { get { return string.Empty; } }
            public override string DataSource { get { return string.Empty; } }
            public override string ServerVersion { get { return string.Empty; } }
            public override ConnectionState State { get { return this.state; } }
            public override void ChangeDatabase(string databaseName) { }
            public override void Close() { this.state = ConnectionState.Closed; }
            public override void Open() { Instance.LastConnectionString = this.ConnectionString; this.state = ConnectionState.Open; }
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
            protected override DbCommand CreateDbCommand() { return new FakeCommand { Connection = this }; }
        }

        private sealed class FakeCommand : DbCommand
        {
            private readonly FakeParameterCollection parameters = new FakeParameterCollection();
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection { get { return this.parameters; } }
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override int ExecuteNonQuery() { throw new NotSupportedException(); }
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() { return new FakeParameter(); }

            public override object ExecuteScalar()
            {
                DataTable table = this.Run();
                return table.Rows.Count == 0 ? null : table.Rows[0][0];
            }

            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return this.Run().CreateDataReader(); }

            private DataTable Run()
            {
                Instance.LastCommandText = this.CommandText;
                Instance.LastParameters = this.parameters.Items.Select(p => new KeyValuePair<string, object>(p.ParameterName, p.Value)).ToList();
                return Instance.Result(this.CommandText);
            }
        }

        private sealed class FakeParameter : DbParameter
        {
            public DbParameterCollection Owner { get; set; }
            public override DbType DbType { get; set; }
            public override ParameterDirection Direction { get; set; }
            public override bool IsNullable { get; set; }
            public override string ParameterName { get; set; }
            public override int Size { get; set; }
            public override string SourceColumn { get; set; }
            public override bool SourceColumnNullMapping { get; set; }
            public override object Value { get; set; }
            public override void ResetDbType() { }
        }

        /// <summary>Like real providers, a parameter belongs to one collection at a time.</summary>
        private sealed class FakeParameterCollection : DbParameterCollection
        {
            public readonly List<FakeParameter> Items = new List<FakeParameter>();
            public override int Count { get { return this.Items.Count; } }
            public override object SyncRoot { get { return this.Items; } }

            public override int Add(object value)
            {
                FakeParameter parameter = (FakeParameter)value;
                if (parameter.Owner != null)
                {
                    throw new ArgumentException("The parameter is already contained by another collection.");
                }
                parameter.Owner = this;
                this.Items.Add(parameter);
                return this.Items.Count - 1;
            }

            public override void Clear()
            {
                this.Items.ForEach(p => p.Owner = null);
                this.Items.Clear();
            }

            public override void AddRange(Array values) { foreach (object value in values) { this.Add(value); } }
            public override bool Contains(object value) { return this.Items.Contains(value); }
            public override bool Contains(string value) { return this.IndexOf(value) >= 0; }
            public override void CopyTo(Array array, int index) { ((ICollection)this.Items).CopyTo(array, index); }
            public override IEnumerator GetEnumerator() { return this.Items.GetEnumerator(); }
            public override int IndexOf(object value) { return this.Items.IndexOf((FakeParameter)value); }
            public override int IndexOf(string parameterName) { return this.Items.FindIndex(p => p.ParameterName == parameterName); }
            public override void Insert(int index, object value) { throw new NotSupportedException(); }
            public override void Remove(object value) { throw new NotSupportedException(); }
            public override void RemoveAt(int index) { throw new NotSupportedException(); }
            public override void RemoveAt(string parameterName) { throw new NotSupportedException(); }
            protected override DbParameter GetParameter(int index) { return this.Items[index]; }
            protected override DbParameter GetParameter(string parameterName) { return this.Items[this.IndexOf(parameterName)]; }
            protected override void SetParameter(int index, DbParameter value) { throw new NotSupportedException(); }
            protected override void SetParameter(string parameterName, DbParameter value) { throw new NotSupportedException(); }
        }
    }
}
