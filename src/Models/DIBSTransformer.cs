namespace CalvaFen.Models
{
    /// <summary>
    /// Reads DIBS payment files with the base reader's comma-space lines.
    /// </summary>
    public class DIBSTransformer : Transformer
    {
    }
}
