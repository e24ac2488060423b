using System.Reflection;

// The user data folders (092's UserData: company, then product) are named from the program's assembly.
[assembly: AssemblyCompany("JaldeMex")]
[assembly: AssemblyProduct("SRP")]
