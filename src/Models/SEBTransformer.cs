// SKELETON (to be filled for issue 4)
namespace CalvaFen.Models
{
    public class SEBTransformer : Transformer
    {
    }
}
