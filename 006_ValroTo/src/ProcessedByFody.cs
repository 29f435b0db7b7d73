// ReSharper disable All
internal class ProcessedByFody
{
    /// <summary>
    /// Fody and Costura versions recorded as constants in the assembly.
    /// </summary>
    internal const string FodyVersion = "5.0.0.0";
    internal const string Costura = "4.0.0.0";
}
// ReSharper restore All
