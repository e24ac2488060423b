using System.Reflection;

// A contact's deserialization reads its collections in this assembly's format from version 4.2.0.1 on, as it writes them.
[assembly: AssemblyVersion("4.2.0.1")]
