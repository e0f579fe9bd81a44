/// <summary>
/// Build metadata constants for the assembly, excluded from code coverage. Being const, they are
/// copied into every use at compile time. The informational version repeats the first three parts
/// of the file version.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal static class ThisAssembly {
    internal const string AssemblyConfiguration = "Release";
    internal const string AssemblyFileVersion = "3.11.0.19209";
    internal const string AssemblyInformationalVersion = "3.11.0";
    internal const string AssemblyName = "SolviTo";
    internal const string AssemblyTitle = "SolviTo";
    internal const string AssemblyVersion = "3.11.0.0";
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = false;
    internal const string RootNamespace = "DE.Velmerix.UniConf.Gui";
}
