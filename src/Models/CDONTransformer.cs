namespace CalvaFen.Models
{
    /// <summary>
    /// Reads CDON payment files with the base reader's comma-space lines.
    /// </summary>
    public class CDONTransformer : Transformer
    {
    }
}
