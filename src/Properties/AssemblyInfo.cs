using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle(ThisAssembly.AssemblyTitle)]
[assembly: AssemblyProduct(ThisAssembly.AssemblyName)]
[assembly: AssemblyConfiguration(ThisAssembly.AssemblyConfiguration)]
[assembly: AssemblyVersion(ThisAssembly.AssemblyVersion)]
[assembly: AssemblyFileVersion(ThisAssembly.AssemblyFileVersion)]
[assembly: AssemblyInformationalVersion(ThisAssembly.AssemblyInformationalVersion)]
[assembly: InternalsVisibleTo("SolviTo.Tests")]
